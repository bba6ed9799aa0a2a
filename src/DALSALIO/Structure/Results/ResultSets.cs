using System;
using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Structure.Results
{
	/// <summary>
	/// A class to store all the results for 2d elements.
	/// </summary>
	public class ResultSet2dElements : ResultSet2dElementsBase
		{
		/// <summary>
		/// Per element, the node list that forms its contour, indexed like the element ID list.
		/// </summary>
		public List<List<int>> mNodes;
		/// <summary>
		/// Per element, the result value at each contour node; the inner index matches the inner
		/// index of mNodes.
		/// </summary>
		public List<List<Double>> mResults;

		/// <summary>
		/// Creates a new instance of the ResultSet2dElements class.
		/// </summary>
		public ResultSet2dElements() : base()
			{
			}

		/// <summary>
		/// Creates a new instance of the ResultSet2dElements class.
		/// </summary>
		/// <param name="nodes">Contour pts for each element.</param>
		/// <param name="results">Result values at each contour pt per element.</param>
		public ResultSet2dElements( List<Int32> ids, String caseID, String result, String unit, List<List<int>>nodes, List<List<Double>>results, double max, double min) : base( ids, caseID, result, unit, max, min )
			{
			// The list references are stored as given and not copied, so later changes by the
			// caller show up here.
			this.mNodes = nodes;
			this.mResults = results;
			}
		}
		
	/// <summary>
	/// A class to store the principal stress results for 2d elements.
	/// </summary>
	public class ResultSet2dElementsPrincipalStress : ResultSet2dElementsBase
		{
		/// <summary>
		/// mLocations, both direction lists and both stress lists are parallel: the same index
		/// describes the same point.
		/// </summary>
		public List<Point3d> mLocations;
		public List<Vector3d>mDirMax;
		public List<Vector3d> mDirMin;
		public List<Double> mStressMax;
		public List<Double>mStressMin;

		/// <summary>
		/// Creates a new instance of the ResultSet2dElementsPrincipalStress class.
		/// </summary>
		public ResultSet2dElementsPrincipalStress() : base()
			{
			}
					
		/// <summary>
		/// Creates a new instance of the ResultSet2dElementsPrincipalStress class.
		/// </summary>
		public ResultSet2dElementsPrincipalStress( List<Int32> ids, String caseID, List<Point3d> locations, List<Vector3d> dirMax, List<Vector3d> dirMin, List<Double> maxStresses, List<Double> minStresses ) : base( ids, caseID, StringTable.Get(120250), "", 0d, 0d )
			{
			// These are reference assignments and are not copied; all five lists should have the
			// same length.
			this.mLocations = locations;
			this.mDirMax = dirMax;
			this.mDirMin = dirMin;
			this.mStressMax = maxStresses;
			this.mStressMin = minStresses;
			}
		}
	}
