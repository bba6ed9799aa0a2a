using System;
using System.Collections.Generic;
using ETABSv1;
using ZenviNia;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure;
using Rhino.Geometry;
using System.Linq;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Class with functions to extract Principal stresses for the Areas at the Top and Bottom
    /// The internal setting for each can be set to over-ride the default results outputs
    /// </summary>
    public class Results2dPrincipalStress : ResultsExtract2d
    {
        public Results2dPrincipalStress() : base() { }

        /// <summary>
        /// constructor with options
        /// </summary>
        /// <param name="opt">options to control calculated values and OutputXXXX value</param>
        /// <param name="combo">if true then resultCase is in fact Combo Case</param>
        public Results2dPrincipalStress(List<int> elements, int resultcase, Results2DOption opt, bool combo, StructureAnalysisModel mb)
            : base(elements, resultcase, opt, combo, mb)
        {
            mOptions = opt;
        }

        //not valid - linked in generic
        internal override object ExtractResults(cSapModel model, string forceUnit, string lengthUnit)
        {
            return null;
        }

        /// <summary>
        /// This extracts the Principle stress values for all Area and returns a class of
        ///  type Results2dPrincpalStress. This does not use the forces directly but derives the element results as the average 
        /// of the results of the 4 or 3 nodes at the top or bottom of the element. 
        /// Returns lists of principal axis (given as a vector and also as an angle (degrees) from the global X direction.
        /// The class also contains the list of element ids for which the data was extracted.
        /// </summary>
        /// <returns></returns>
        internal ResultSet2dElementsPrincipalStress ExtractPrincipalStresses(cSapModel model)
        {
            //allocate memory
            List<Point3d> points = new List<Point3d>();
            List<Vector3d> MajorAxisVectors = new List<Vector3d>();
            List<Vector3d> MinorAxisVectors = new List<Vector3d>();
            List<double> maj = new List<double>();
            List<double> min = new List<double>();
            List<int> ids = new List<int>();
            string caseName = "";
            for (int i = 0; i < ObjectIds.Count; i++)
            {
                // ObjectIds holds keys into mModel.areas; each one must be present there, otherwise the
                // lookup throws rather than being skipped.
                SAPArea area = Model.ModelRegistry.Areas[ObjectIds[i]];//wrap using unique interface
                // A null result means this area has no shell stresses for mCase; the area is left
                // out of every list, its id included.
                AreaStressShell ass = AreaStressShell.extractStress(model, Model, area, ResultCaseIndex);
                if (ass != null)
                {
                    // Every area that succeeds overwrites this, so the result set is labelled with
                    // the name taken from the last area that had stresses.
                    caseName = ass.lcase.Name;
                    ids.Add(ObjectIds[i]);
                    Plane orientation = area.getOrientation();
                    points.Add(orientation.Origin);
                    Vector3d major = orientation.XAxis;
                    Vector3d minor = orientation.YAxis;
                    // The local X and Y axes are unitized before scaling, so each vector's length
                    // equals the averaged stress value that goes with it.
                    major.Unitize(); minor.Unitize();
                    List<double> ang = ass.SAngleTop;
                    List<double> nt1 = ass.SMaxTop;
                    List<double> nt2 = ass.SMinTop;
                    // Top-face results are used by default; only when avy.mTop is false are all
                    // three lists swapped to the bottom face.
                    if (!mOptions.Top)
                    {
                        ang = ass.SAngleBot;
                        nt1 = ass.SMaxBot;
                        nt2 = ass.SMinBot;
                    }
                    // Four values means a quadrilateral. Any other count is treated as a triangle,
                    // so only the first three values are read and an element with fewer than three
                    // throws.
                    if (ang.Count == 4)
                    {

                        // The corner angles are averaged in degrees before converting, e.g. 10,
                        // 20, 30 and 40 give 25 degrees. Angles that wrap around 0/180 do not
                        // average to a meaningful direction.
                        double angle = (ang[0] + ang[1] + ang[2] + ang[3]) / 4.0;
                        angle = angle * Math.PI / 180.0; // convert to radians (easier units to work with)
                        // Both axes are rotated about the shell normal, so they stay in the
                        // element plane and remain perpendicular to each other.
                        major.Rotate(angle, orientation.ZAxis);
                        minor.Rotate(angle, orientation.ZAxis);
                        if (mOptions.AbsoluteValues)
                        {
                            double abm1 = Math.Abs((nt1[0] + nt1[1] + nt1[2] + nt1[3]) / 4.0);
                            double abm2 = Math.Abs((nt2[0] + nt2[1] + nt2[2] + nt2[3]) / 4.0);
                            // With the absolute option, the larger magnitude is reported as major.
                            // When the order is swapped, each vector keeps its own axis direction
                            // and only its role changes.
                            if (abm1 > abm2)
                            {
                                maj.Add(abm1);
                                MajorAxisVectors.Add(abm1 * major);
                                min.Add(abm2);
                                MinorAxisVectors.Add(abm2 * minor);
                            }
                            else
                            {
                                min.Add(abm1);
                                MinorAxisVectors.Add(abm1 * major);
                                maj.Add(abm2);
                                MajorAxisVectors.Add(abm2 * minor);
                            }
                        }
                        else
                        {
                            // Without the absolute option, the signed averages keep their fixed
                            // order with no ranking, so "major" may be smaller than "minor" or
                            // negative.
                            double m1 = (nt1[0] + nt1[1] + nt1[2] + nt1[3]) / 4.0;
                            double m2 = (nt2[0] + nt2[1] + nt2[2] + nt2[3]) / 4.0;
                            maj.Add(m1);
                            // A negative average flips the vector so it points against the rotated
                            // axis.
                            MajorAxisVectors.Add(m1 * major);
                            min.Add(m2);
                            MinorAxisVectors.Add(m2 * minor);
                        }
                    }
                    else
                    {
                        // Triangle case: the same averaging as above, but over three corners, e.g.
                        // 30, 60 and 90 give 60 degrees.
                        double angle = (ang[0] + ang[1] + ang[2]) / 3.0;
                        angle = angle * Math.PI / 180.0; // convert to radians (easier units to work with)
                        major.Rotate(angle, orientation.ZAxis);
                        minor.Rotate(angle, orientation.ZAxis);
                        if (mOptions.AbsoluteValues)
                        {
                            double abm1 = Math.Abs((nt1[0] + nt1[1] + nt1[2]) / 3.0);
                            double abm2 = Math.Abs((nt2[0] + nt2[1] + nt2[2]) / 3.0);
                            if (abm1 > abm2)
                            {
                                maj.Add(abm1);
                                MajorAxisVectors.Add(abm1 * major);
                                min.Add(abm2);
                                MinorAxisVectors.Add(abm2 * minor);
                            }
                            else
                            {
                                min.Add(abm1);
                                MinorAxisVectors.Add(abm1 * major);
                                maj.Add(abm2);
                                MajorAxisVectors.Add(abm2 * minor);
                            }
                        }
                        else
                        {
                            double m1 = (nt1[0] + nt1[1] + nt1[2]) / 3.0;
                            double m2 = (nt2[0] + nt2[1] + nt2[2]) / 3.0;
                            maj.Add(m1);
                            MajorAxisVectors.Add(m1 * major);
                            min.Add(m2);
                            MinorAxisVectors.Add(m2 * minor);
                        }
                    }
                }
                else
                {
                    ggBasic.printMessage(GlobalStrings.Error_Could_not_get_results_for + area.Name);
                }
            }
            // Only the ids of the areas with stresses are passed, so they line up with the other lists.
            return new ResultSet2dElementsPrincipalStress(ids, caseName, points, MajorAxisVectors, MinorAxisVectors, maj, min);
        }//end extractResultList
    }//end class
}
