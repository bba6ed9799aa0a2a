/*
 * Models a structural surface member of an IFC analysis model. Its geometry is a face or a
 * triangulated face set, and it carries a predefined type, a thickness and a material. Several
 * constructors register it in the analysis model through finalizeCreate. The member round-trips
 * through JSON and STEP by writing its type and thickness after the base fields, and reading them
 * back in the same order. ConvertToStructure turns its geometry into SAP areas and a matching
 * shell property, reusing nodes and properties that already exist. SplitByBuildingStoreys cuts a
 * single face at storey heights into extra members, and RemoveSmallFaceBounds drops tiny bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Rhino.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
   [Serializable]
   public class IfcStructuralSurfaceMember : IfcStructuralMember
   {
	   /// <summary>
	   /// Holds the type without validation, and ReadJson and ParseSTEP write it directly. The
	   /// property setter validates against the release of the owning database, or IFC4X3 when
	   /// there is no database.
	   /// </summary>
	   private IfcStructuralSurfaceMemberTypeEnum mPredefinedType = IfcStructuralSurfaceMemberTypeEnum.NOTDEFINED;
      public IfcStructuralSurfaceMemberTypeEnum PredefinedType { get { return mPredefinedType; } set { mPredefinedType = this.validPredefinedType<IfcStructuralSurfaceMemberTypeEnum>(value, mDays == null ? ReleaseVersion.IFC4X3 : mDays.Release); } }
		/// <summary>
		/// Reads and writes the same field as thicknessValue with no checks, in model units;
		/// ConvertToStructure multiplies it by ScaleSI.
		/// </summary>
		public double Thickness { get { return thicknessValue; } set { thicknessValue = value; } }

      /// <summary>
      /// NaN marks an unset thickness. BuildStringSTEP writes it through DoubleOptionalToString,
      /// and ConvertToStructure uses it only when it is a number above the tolerance.
      /// </summary>
      internal double thicknessValue = double.NaN;

      /// <summary>
      /// Receives the SAP area index of each triangle of a triangulated face set and of each face
      /// of a connected face set converted by ConvertToStructure; entries are only appended.
      /// </summary>
      internal List<int> areaIds = new List<int>();//For Parts
   #region Constructors
   public IfcStructuralSurfaceMember() : base()
      {  }
      protected IfcStructuralSurfaceMember(IfcStructuralAnalysisModel model, int id = -1) : base(model, null, id)
      {  }
      /// <summary>
      /// The base copies the shared data, then the type goes through the validating setter and the
      /// thickness, NaN included, is copied as is.
      /// </summary>
      internal IfcStructuralSurfaceMember(DatabaseIfc db, IfcStructuralSurfaceMember b, DuplicateOptions options) : base(db, b, options)
		{
			PredefinedType = b.PredefinedType;
			thicknessValue = b.thicknessValue;
		}
		/// <summary>
		/// Uses the model's shared placement and an axis topology representation of the face;
		/// unlike the constructors that call finalizeCreate, it does not add itself to the model's
		/// surface member list.
		/// </summary>
		public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcFaceSurface f, IfcMaterial material, int id, double thickness) :  base(sm, material, id)
      {
		   ObjectPlacement = sm.SharedPlacement;
         Representation = new IfcProductDefinitionShape(new IfcTopologyRepresentation(mDays.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Axis), f));
			thicknessValue = thickness;
		}
		/// <summary>
		/// Takes its material from a layer and leaves the thickness NaN, so conversion falls back
		/// to the layer thickness.
		/// </summary>
		public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcFaceSurface f, IfcMaterialLayer materialLayer, int id)
               : base(sm, materialLayer, id)
      {
		   ObjectPlacement = sm.SharedPlacement;
         Representation = new IfcProductDefinitionShape(new IfcTopologyRepresentation(mDays.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Axis), f));
      }
      #endregion
      /// <summary>
      /// Missing tokens keep current values. The thickness is parsed with the invariant culture,
      /// and a value that fails to parse becomes 0 because double.TryParse writes zero on failure.
      /// </summary>
      internal override void ReadJson(JObject obj)
      {
         base.ReadJson(obj);
         JToken token = obj["PredefinedType"];
         if (token != null)
            Enum.TryParse(token.GetValue<string>(), true, out mPredefinedType);
         token = obj["Thickness"];
         if (token != null)
            double.TryParse(token.GetValue<string>(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out thicknessValue);
      }
      /// <summary>
      /// PredefinedType is left out when NOTDEFINED, but Thickness is always written, even when
      /// unset.
      /// </summary>
      protected override void setJSON(JObject obj, BaseClassIfc host, SetJsonOptions options)
		{
			base.setJSON(obj, host, options);
			if (mPredefinedType != IfcStructuralSurfaceMemberTypeEnum.NOTDEFINED)
				obj["PredefinedType"] = mPredefinedType.ToString();
			obj["Thickness"] = thicknessValue;
		}
      /// <summary>
      /// Writes the type as a STEP enumeration between dots and the thickness as an optional real;
      /// ParseSTEP reads these two fields in the same order.
      /// </summary>
      protected override string BuildStringSTEP(ReleaseVersion release)
        {
            return base.BuildStringSTEP(release) + ",." + mPredefinedType.ToString() + ".," + ZenviNia.STEP.ParserSTEP.DoubleOptionalToString(thicknessValue);
        }
        internal override void ParseSTEP(string str, ref int pos, ReleaseVersion schema, int nesting, System.Collections.Concurrent.ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.ParseSTEP(str, ref pos, schema, nesting, dictionary);
            // Strips the dots around the enumeration before the case-insensitive parse; an
            // unrecognised value is not reported.
            Enum.TryParse(ParserSTEP.StripField(str, ref pos, nesting).Replace(".", ""), true, out mPredefinedType);
            thicknessValue = ParserSTEP.StripDouble(str, ref pos, nesting);
        }
       /// <summary>
       /// Public overload that passes a fresh list, so the collected STEP ids are discarded.
       /// </summary>
       public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcObjectPlacement placement, IfcFace f, IfcStructuralSurfaceMemberTypeEnum type, IfcMaterialLayerSetUsage m, int id) : this(sm, placement, f, type, m, id, new List<int>())
        { }


        /// <summary>
        /// Appends to idList, in order, the STEP ids of this member, its topology representation
        /// and its product shape, so a caller can track every entity created for one member. The
        /// thickness is the total of the layer set usage.
        /// </summary>
        internal IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcObjectPlacement placement, IfcFace f, IfcStructuralSurfaceMemberTypeEnum type, IfcMaterialLayerSetUsage m,
						int id, List<int> idList) : base(sm, m, id)
        {
            idList.Add(StepId);
            ObjectPlacement = placement;
            IfcTopologyRepresentation tr = new(sm.mDays.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Axis), f);
            idList.Add(tr.StepId);
            Representation = new IfcProductDefinitionShape(tr);
            idList.Add(Representation.StepId);
				finalizeCreate(sm, id);
				mPredefinedType = type;
				thicknessValue = m.totalThickness();
		  }
		public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcObjectPlacement placement, IfcTriangulatedFaceSet tfs, IfcStructuralSurfaceMemberTypeEnum type, IfcMaterialLayerSetUsage m,
						int id) : this(sm, placement, tfs, type, m, id, new List<int>())
		{ }


      /// <summary>
      /// Same as the face overload, but the geometry is a shape representation of a triangulated
      /// face set; the collected ids are member, shape representation and product shape.
      /// </summary>
      internal IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcObjectPlacement placement, IfcTriangulatedFaceSet tfs, IfcStructuralSurfaceMemberTypeEnum type, IfcMaterialLayerSetUsage m,
					   int id, List<int> idList) : base(sm, m, id)
      {
			idList.Add(StepId);
			ObjectPlacement= placement;
         IfcShapeRepresentation sr = new(tfs);
			idList.Add(sr.StepId);
			Representation = new IfcProductDefinitionShape(sr);
			idList.Add(Representation.StepId);
			finalizeCreate(sm, id);
			mPredefinedType = type;
			thicknessValue = m.totalThickness();
		}

		/// <summary>
		/// Uses the caller's placement and a material layer; it registers with the model but leaves
		/// the thickness NaN.
		/// </summary>
		public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcObjectPlacement placement, IfcFace f, IfcStructuralSurfaceMemberTypeEnum type, IfcMaterialLayer layer, int id) : base(sm, layer, id)
      {
         ObjectPlacement = placement;
         IfcTopologyRepresentation tr = new IfcTopologyRepresentation(mDays.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Axis), f);
         Representation = new IfcProductDefinitionShape(tr);
			finalizeCreate(sm, id);
			mPredefinedType = type;
		}

      public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcFace f, IfcStructuralSurfaceMemberTypeEnum type, double thickness, IfcMaterial m, int id) : this(sm, f, type, thickness, m, id, new List<int>())
        { }

      /// <summary>
      /// Uses the model's shared placement, not a caller placement; SplitByBuildingStoreys creates
      /// its new pieces through the public overload of this constructor.
      /// </summary>
      internal IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcFace f, IfcStructuralSurfaceMemberTypeEnum type, double thickness, IfcMaterial m, int id,
						List<int> idList) : base(sm, m, id)
      {
			idList.Add(StepId);
			ObjectPlacement = sm.SharedPlacement;
			IfcTopologyRepresentation tr = new(sm.mDays.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Axis), f);
			idList.Add(tr.StepId);
			Representation = new IfcProductDefinitionShape(tr);
			idList.Add(Representation.StepId);
			finalizeCreate(sm, id);
			mPredefinedType = type;
			thicknessValue = thickness;
		}

      /// <summary>
      /// Triangulated face set with a material layer at the shared placement; the thickness stays
      /// NaN.
      /// </summary>
      public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcTriangulatedFaceSet tfs, IfcStructuralSurfaceMemberTypeEnum type, IfcMaterialLayer materialLayer, int id) : base(sm, materialLayer, id)
      {
         ObjectPlacement = sm.SharedPlacement;
         IfcShapeRepresentation sr = new IfcShapeRepresentation(tfs);
         Representation = new IfcProductDefinitionShape(sr);
			finalizeCreate(sm, id);
			mPredefinedType = type;
      }

      public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcTriangulatedFaceSet tfs, IfcStructuralSurfaceMemberTypeEnum type, double thickness, IfcMaterial m, int id) : this(sm, tfs, type, thickness,
               m, id, new List<int>())
        { }

      internal IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcTriangulatedFaceSet tfs, IfcStructuralSurfaceMemberTypeEnum type, double thickness, IfcMaterial m, int id,
						List<int> idList) : base(sm, m, id)
      {
			idList.Add(StepId);
			ObjectPlacement = sm.SharedPlacement;
			IfcShapeRepresentation sr = new(tfs);
			idList.Add(sr.StepId);
			Representation = new IfcProductDefinitionShape(sr);
			idList.Add(Representation.StepId);
			finalizeCreate(sm, id);
			mPredefinedType = type;
			thicknessValue = thickness;
		}

      /// <summary>
      /// Registers the member in the analysis model's surface member list.
      /// </summary>
      private void finalizeCreate(IfcStructuralAnalysisModel sm, int id)
		{
			sm.mSurfaceMembers.Add(this);
      }
      /// <summary>
      /// Converts the first representation item that succeeds into SAP areas in destinationModel
      /// and returns true. It returns false for a face on a non-planar surface, a triangulated set
      /// with no mesh, no items, or no item giving three nodes. index advances to the last area
      /// number used, and for a face it also becomes this member's ID.
      /// </summary>
      internal bool ConvertToStructure(ZenviNia.Structure.StructureAnalysisModel destinationModel, IfcStructuralAnalysisModel.ConvertFromIfcOptions settings, ref int index)
      {
			IfcElement element = getParent();
			int matId = 0, propId = 0;
         // Falls back to the parent element's material when the member has none.
         IfcMaterialSelect material = MaterialSelect;
         if (material == null && element != null)
            material = element.MaterialSelect();

         double tolerance = mDays == null ? 1e-5 : mDays.Tolerance;
         IfcMaterialLayerSet materialLayerSet = material as IfcMaterialLayerSet;
         // A layer set already linked to a structural property gives propId directly and skips the
         // property search below.
         if (materialLayerSet != null && materialLayerSet.mProp != null)
            propId = materialLayerSet.mProp.Index;
         // The thickness starts as the member's own value and a layer's thickness replaces it.
         // Below tolerance it falls back to the member value. For a layer set without a direct
         // material, the minimum layer thickness is used. A valid own thickness finally overrides
         // all of these.
         if (propId == 0)
			{
                IfcMaterial material2 = null;
                double thickness = thicknessValue;
             string name = "";
             IfcMaterialLayer layer = material as IfcMaterialLayer;
					if (layer != null)
					{
						material2 = layer.Material;
						thickness = layer.LayerThickness;
						name = layer.Name;
					}
					if (material2 == null)
						material2 = Material;
            // A NaN thickness fails this comparison and is left unchanged.
            if(thickness < mDays.Tolerance)
               thickness = Thickness;
				// The parent element's class picks the SAP area type: walls and slabs are told
				// apart, and anything else, including no parent, is Other.
				ZenviNia.Structure.SAP.SAPShell.AreaType areaType = (element is IfcWall ? ZenviNia.Structure.SAP.SAPShell.AreaType.Wall : (element is IfcSlab ? ZenviNia.Structure.SAP.SAPShell.AreaType.Slab : ZenviNia.Structure.SAP.SAPShell.AreaType.Other));
				if (material2 == null)
				{
					materialLayerSet = material as IfcMaterialLayerSet;
					if (materialLayerSet != null)
						materialLayerSet.getMinThickness(out thickness, out material2);
				}
				if (!double.IsNaN(thicknessValue) && thicknessValue > tolerance)
					thickness = thicknessValue;
				// Scaled to SI so that the property search and any new shell use SI thickness.
				thickness *= mDays.ScaleSI;
				if (material2 != null)
				{
					matId = material2.mStructMaterial.Index;
					// uid is the last used property index, and the search walks indices 1 to uid.
					int  uid = destinationModel.ModelRegistry.Props2D.Last, index1;
					// The default name is the layer set name, else the material name plus
					// thickness; for example, material Concrete at 0.2 gives Concrete_0.2.
					if (string.IsNullOrEmpty(name))
						name = (materialLayerSet != null ? materialLayerSet.Name : (material2 != null ? material2.Name + "_" + thickness.ToString() : "Material"));
					for (index1 = 1; index1 <= uid; ++index1)
					{
						ZenviNia.Structure.Props.Struct2DProp prop = destinationModel.ModelRegistry.Props2D[index1];
						// An existing property is reused only if name (ignoring case), material,
						// thickness within tolerance and area type all match; the cast expects
						// every registered 2D property to be a SAPShell.
						if (prop != null &&
                        string.Compare(name, prop.Name, true) == 0 && prop.mMaterialID == matId && Math.Abs(prop.mThickness - thickness) < tolerance &&
						  areaType == (prop as ZenviNia.Structure.SAP.SAPShell).mAreaType)
						{
							propId = prop.Index;
							break;
						}
					}
					// No match was found, so a thin shell is created at the next free index from
					// 1, with the resolved thickness passed twice and the area type and material
					// set afterwards.
					if (propId == 0)
					{
						propId = destinationModel.ModelRegistry.Props2D.maxIndex(1);
						if (string.IsNullOrEmpty(name))
							name = "PropArea" + propId.ToString();
						ZenviNia.Structure.SAP.SAPShell shell = new ZenviNia.Structure.SAP.SAPShell(propId, name, ZenviNia.Structure.SAP.ShellType.ShellThin, true, material2.Name, 0, thickness, thickness);
						shell.mAreaType = areaType;
						shell.mMaterialID = matId;
						destinationModel.ModelRegistry.Props2D.Add(shell);
					}
				}
			}
         // One scale transform converts model coordinates to SI for the node lookups below.
         Transform scale = Transform.Scale(Point3d.Origin, mDays.ScaleSI);
         // Items of all representations are flattened into one list, so the first item that
         // converts decides the result.
         List<IfcRepresentationItem> items = Representation.Representations.SelectMany(x => x.Items).ToList();
			foreach (IfcRepresentationItem item in items)
			{
				IfcFace face = item as IfcFace;
				if (face != null)
				{
               IfcFaceSurface fs = face as IfcFaceSurface;
               // A curved face surface ends the whole conversion with false.
               if(fs != null && !(fs.FaceSurface is IfcPlane))
                  return false;
               List<IfcFaceBound> bounds = face.Bounds;
					// Only the first bound forms the area outline; further bounds become separate
					// areas below.
					IfcFaceBound fb = bounds[0];
               List<int> points = new List<int>();
               IfcPolyLoop pl = fb.Bound as IfcPolyLoop;
               if (pl != null)
               {
                  foreach (IfcCartesianPoint pt in pl.Polygon)
                  {
                     // A loop point that is the vertex of exactly one representation, shown by
                     // exactly one product that is a structural point connection, reuses that
                     // connection's ID instead of a lookup by location.
                     if (pt.mOfVertex != null && pt.mOfVertex.Represents.Count == 1)
                     {
                        STEP.SET<IfcProductDefinitionShape> ps = pt.mOfVertex.Represents.FirstOrDefault().mOfProductRepresentation;
                        if (ps.Count == 1)
                        {
                           STEP.SET<IfcProduct> pss = ps.First().ShapeOfProduct;
                           if (pss.Count == 1)
                           {
                              IfcStructuralPointConnection spc = pss.First() as IfcStructuralPointConnection;
                              if (spc != null)
                              {
                                 points.Add(spc.ID);
                                 continue;
                              }
                           }
                        }
                     }
                     // Otherwise a node is looked up by the point's SI location.
                     Point3d p = pt.Location;
                     p.Transform(scale);
                     int pointIndex = destinationModel.ModelRegistry.findStructNode(p).ID;
                     points.Add(pointIndex);
                  }
               }
               else
                  points = null;
               // Bounds that are not poly loops become a polyline whose last point repeats the
               // first, so it is skipped; for example, a closed square of five points yields four
               // nodes.
               if (points == null)
               {
                  points = new List<int>();
                  Polyline pline = fb.Bound.Polyline(tolerance);
                  if (pline == null)
                     continue;
                  pline.Transform(scale);
                  foreach (Point3d p in pline.Take(pline.Count - 1))
                  {
                     int indexPoint = destinationModel.ModelRegistry.findStructNode(p).ID;
                     points.Add(indexPoint);
                  }
               }
               // Fewer than three nodes cannot form an area, so the item is skipped and the next
               // one tried.
               if (points == null || points.Count < 3)
                  continue;
               // maxIndex from index gives the area number, stored both in the ref counter and as
               // this member's ID.
               ID = index = destinationModel.ModelRegistry.Areas.maxIndex(index);
               ZenviNia.Structure.SAP.SAPArea area = new ZenviNia.Structure.SAP.SAPArea(index, propId, points.ToArray());
               destinationModel.ModelRegistry.addArea(area);
               // The Guid is copied only when the shape has a single item, so it identifies
               // exactly one area.
               if (items.Count == 1)
                  area.Guid = Guid;
               // Each inner bound becomes its own area with property -1, and a curved bound is
               // approximated by an inscribed polyline.
               for (int i = 1; i < bounds.Count; ++i)
               {
                  fb = bounds[i];
                  Polyline pline = fb.Bound.Polyline(tolerance);
                  if (pline == null)
                  {
                     PolyCurve pc = fb.Bound.Curve(tolerance);
                     if (pc != null)
                        pline = pc.CreateInscribedPolyline(0.05 / mDays.ScaleSI, tolerance, tolerance, Math.PI / 9);
                     if (pline == null)
                        continue;
                  }
                  pline.Transform(Rhino.Geometry.Transform.Scale(Point3d.Origin, mDays.ScaleSI));

                  points = new List<int>();
                  // The repeated closing point is skipped, as for the outer bound.
                  for (int j = 0; j < pline.Count - 1; ++j)
                     points.Add(destinationModel.ModelRegistry.findStructNode(pline[j]).Index);
                  index = destinationModel.ModelRegistry.Areas.maxIndex(index);
                  area = new ZenviNia.Structure.SAP.SAPArea(index, -1, points.ToArray());
                  destinationModel.ModelRegistry.addArea(area);
               }
               // Conversion stops after the first face that produced an area.
               return true;
				}
					else
					{
                    IfcTriangulatedFaceSet tfs = item as IfcTriangulatedFaceSet;
                    if (tfs != null)
                    {
                        // Each mesh vertex is scaled to SI and mapped to a node once, so faces
                        // share nodes through their vertex indices.
                        Mesh mesh = tfs.toMesh();
                        if (mesh == null)
                            return false;
                        List<int> indexIds = new List<int>(mesh.Vertices.Count);
                        double scale1 = mDays.ScaleSI;
                        int maxId = 1;
								  int maxAreaIndex = destinationModel.ModelRegistry.Areas.maxIndex(1);
						  bool added = false;
									for (int i = 0; i < mesh.Vertices.Count; ++i)
									{
										Point3f pt = mesh.Vertices[i];
										indexIds.Add(destinationModel.ModelRegistry.findStructNode(scale1 * new Point3d(pt.X, pt.Y, pt.Z), ref maxId, destinationModel.ModelRegistry.mdTol, out added).Index);
									}
									// Each mesh face becomes a three-node area from corners A, B
									// and C. Its number is recorded in areaIds, and the next free
									// number is fetched after each add.
									foreach (MeshFace f  in mesh.Faces)
									{
										areaIds.Add(maxAreaIndex);
										destinationModel.ModelRegistry.addArea(new ZenviNia.Structure.SAP.SAPArea(maxAreaIndex, propId, new int[3] { indexIds[f.A], indexIds[f.B], indexIds[f.C] }));
										maxAreaIndex = destinationModel.ModelRegistry.Areas.maxIndex(maxAreaIndex);
									}

								return true;
						}
                        else
                        {
                            IfcConnectedFaceSet cfs = item as IfcConnectedFaceSet;
                            if(cfs != null)
                            {
                                // The search for a free area number starts from 1 for each face
                                // set.
                                int maxAreaIndex = destinationModel.ModelRegistry.Areas.maxIndex(1);
                                foreach(IfcFace f in cfs.CfsFaces)
                                {
                                    Polyline bound = f.Bounds[0].Bound.Polyline(tolerance);
                                    // Only outer bounds whose polyline has fewer than six points
                                    // are used, that is, at most four corners plus the closing
                                    // point; larger faces and all inner bounds are skipped.
                                    if (bound != null && bound.Count < 6)
                                    {
                                        // As for a face, the bound is scaled to SI and its repeated
                                        // closing point is dropped.
                                        bound.Transform(scale);
                                        List<int> indexIds = new List<int>();
                                        for (int i = 0; i < bound.Count - 1; ++i)
                                            indexIds.Add(destinationModel.ModelRegistry.findStructNode(bound[i]).Index);
                                        areaIds.Add(maxAreaIndex);
                                        destinationModel.ModelRegistry.addArea(new ZenviNia.Structure.SAP.SAPArea(maxAreaIndex, propId, indexIds.ToArray()));
                                        maxAreaIndex = destinationModel.ModelRegistry.Areas.maxIndex(maxAreaIndex);
                                    }
                                }
                                // Returns true even when every face of the set was skipped.
                                return true;
                            }
                        }
					}
			}
			return false;
		}

		/// <summary>
		/// Groups connected face sets under one building storey in two maps keyed by integer.
		/// </summary>
		internal class SurfaceMemberWrapper
		{
            internal IfcBuildingStorey Storey;
            internal Dictionary<int, IfcConnectedFaceSet> FaceSetsByIdFirst = new();
            internal Dictionary<int, IfcConnectedFaceSet> FaceSetsByIdSecond = new();

            internal SurfaceMemberWrapper(IfcBuildingStorey storey)
            {
                Storey = storey;
            }
        }

        /// <summary>
        /// Works only when the member has one representation holding one face item; anything else
        /// returns unchanged. Storeys are applied in list order, and only the parts above each cut
        /// are tested against later storeys.
        /// </summary>
        internal void SplitByBuildingStoreys(double flatTolerance, BoundingBox bbBox, List<IfcBuildingStorey> storeys, IfcStructuralAnalysisModel destinationModel, Geometry.NodeOctree octree)
        {
            IfcProductDefinitionShape ps = Representation;
            if (ps == null)
                return;
            if (ps.Representations.Count > 1)
                return;
            List<IfcRepresentationItem> list = ps.Representations.SelectMany(x => x.Items).ToList();
            if (list.Count > 1)
                return;
            double tolerance = mDays == null ? 1e-5 : mDays.Tolerance;
            if (list[0] is IfcFace f)
            {
                Brep brep = f.GenerateGeometry(new(mDays));
                if (brep == null)
                    return;
                List<Brep> finished = new List<Brep>();
                List<Brep> candidates = new List<Brep>() { brep };
                BoundingBox fBox = f.GetBoundingBox(false, tolerance);
                foreach (IfcBuildingStorey storey in storeys)
                {
                    if (candidates.Count == 0)
                        break;
                    Plane plane = storey.mPlacementPlane;
                    // Only storeys strictly inside the face's height range, shrunk by
                    // flatTolerance at both ends, cut it, so a storey level with the top or bottom
                    // edge does not.
                    if (plane.OriginZ > fBox.Min.Z + flatTolerance && plane.OriginZ < fBox.Max.Z - flatTolerance)
                    {
                        // The cutting surface is the storey plane trimmed to bbBox.
                        Brep splitter = PlaneSurface.CreateThroughBox(plane, bbBox).ToBrep();
                        List<Brep> newCandidates = new List<Brep>();
                        foreach (Brep b in candidates)
                        {
                            Brep[] split = b.Split(splitter, mDays.Tolerance);
                            if (split != null && split.Length > 1)
                            {
                                foreach (Brep bs in split)
                                {
                                    BoundingBox bs2 = bs.GetBoundingBox(true);
                                    // Pieces reaching more than half flatTolerance above the plane
                                    // stay candidates, and the rest are finished. For example, a
                                    // face from z 0 to 10 with storeys at 3 and 6 ends as pieces 0
                                    // to 3, 3 to 6 and 6 to 10.
                                    if (bs2.Max.Z > plane.OriginZ + flatTolerance / 2)
                                        newCandidates.Add(bs);
                                    else
                                        finished.Add(bs);
                                }
                            }
                            else
                                newCandidates.Add(b);
                        }
                        candidates = newCandidates;
                    }
                }
                // Finished pieces come first, then what remains above the last cut; with at most
                // one piece the member is left untouched.
                candidates.InsertRange(0, finished);
                if (candidates.Count <= 1)
                    return;
                IfcElement el = getParent();
                IfcMaterial mat = Material;
                IfcShapeModel shapeModel = Representation.Representations[0];
                // The member keeps the first piece by replacing its single item with that piece's
                // faces.
                shapeModel.Items.Clear();
                shapeModel.Items.AddRange(IfcConnectedFaceSet.createFrom(mDays, candidates[0], new()));
                for(int i = 1; i < candidates.Count; ++i)
                {
                    foreach(IfcFace ff in IfcConnectedFaceSet.createFrom(mDays, candidates[i], new()))
                    {
                        ff.simplifyCurveRepresentation(octree);
                        // Every face of the other pieces becomes a new member with the same type,
                        // thickness and material, registered in destinationModel at its shared
                        // placement and added to the parent element if there is one.
                        IfcStructuralSurfaceMember ssm = new IfcStructuralSurfaceMember(destinationModel, ff, mPredefinedType, thicknessValue, mat, 0);
                        if (el != null)
                            el.AddMember(ssm);
                    }
                }
            }
		}
        /// <summary>
        /// For each face item with more than one bound, keeps only bounds whose bounding box
        /// diagonal exceeds toleranceLength, whether outer or inner; a single bound is always kept.
        /// For example, diagonals of 0.02 and 5 with toleranceLength 0.05 leave only the second
        /// bound.
        /// </summary>
        internal void RemoveSmallFaceBounds(double tolerance, double toleranceLength, Geometry.NodeOctree octree)
        {
            IfcProductDefinitionShape ps = Representation;
            if (ps == null)
                return;
            double lengthTolerance = mDays == null ? 1e-5 : mDays.Tolerance;
            foreach (IfcRepresentationItem item in ps.Representations.SelectMany(x => x.Items))
            {
                if (item is IfcFace f)
                {
                    List<IfcFaceBound> boundsNew = new List<IfcFaceBound>();
                    if (f.Bounds.Count > 1)
                    {
                        foreach (IfcFaceBound fb in f.Bounds)
                        {
                            if (fb.GetBoundingBox(false, lengthTolerance).Diagonal.Length > toleranceLength)
                                boundsNew.Add(fb);
                        }
                    }
                    else
                        boundsNew.AddRange(f.Bounds);
                    // The bounds are cleared and re-added, each after its curve is simplified
                    // against the octree, so the face holds exactly the kept list.
                    f.Bounds.Clear();
                    foreach (IfcFaceBound fb in boundsNew)
                    {
                        fb.Bound.simplifyCrvRepresentation(octree);
                        f.Bounds.Add(fb);
                    }
                }
            }
        }

    }
}
