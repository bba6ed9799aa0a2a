/*
 * Groups model-wide P-Delta settings and automatic meshing settings as plain data holders with
 * defaults.
 */
using ETABSv1;
using System.Collections.Generic;
using ZenviNia.Structure;
namespace ZenviNia.Structure.SAP
{
    public class SAPModelOptions
    {
        /// <summary>
        /// The parameterless constructor leaves both of these null.
        /// </summary>
        public SAPModelPDeltaOptions mPDeltaOptions;
        public SAPModelAutoMeshOptions mAutoMeshOptions;
        public SAPModelOptions() : base()
        {
        }

    }
    public class SAPModelPDeltaOptions
    {
        public enum PDELTAOPTS
        {
            None = 0,
            Non_Iterative_Mass = 1,
            Iterative_Loads = 2
        }
        /// <summary>
        /// This has no initializer, so it starts at None (0).
        /// </summary>
        public PDELTAOPTS mAutomationMethod;
        /// <summary>
        /// mLoadPatterns and mScaleFactors pair up by position. The constructor stores the caller's
        /// list objects themselves, so later changes the caller makes to them show up here.
        /// </summary>
        public List<string> mLoadPatterns = new List<string>();
        public List<double> mScaleFactors = new List<double>();
        public double mConvergenceTolerance = 0.0001;
        public SAPModelPDeltaOptions() : base()
        {

        }
        public SAPModelPDeltaOptions(PDELTAOPTS pdeltaAutomation, List<string> loadPatterns, List<double> scaleFactor, double convergenceTol) : this()
        {
            mAutomationMethod = pdeltaAutomation;
            mLoadPatterns = loadPatterns;
            mScaleFactors = scaleFactor;
            mConvergenceTolerance = convergenceTol;
        }
    }

    public class SAPModelAutoMeshOptions
    {
        public enum FLOORMESHOPTION
        {
            General = 0,
            Rectangular = 1
        }
        /// <summary>
        /// The floor settings and the two maximum sizes start at these values unless the full
        /// constructor replaces them.
        /// </summary>
        public FLOORMESHOPTION mFloorAutoMesh = FLOORMESHOPTION.Rectangular;
        public bool mUseLocalizedMesh = true;
        public bool mMergeJoints = true;
        public double mMaximumMeshSizeFloor = 1.2;
        public double mMaximumMeshSizeWall = 1.2;
        public SAPModelAutoMeshOptions() : base()
        {

        }
        /// <summary>
        /// Only the maximum size applies to walls. The other parameters set floor meshing.
        /// </summary>
        public SAPModelAutoMeshOptions(FLOORMESHOPTION floorAutoMesh, bool floorUseLocalMesh, bool floorMergeJoints, double floorMaxSize, double wallMaxSize) : this()
        {
            mFloorAutoMesh = floorAutoMesh;
            mUseLocalizedMesh = floorUseLocalMesh;
            mMergeJoints = floorMergeJoints;
            mMaximumMeshSizeFloor = floorMaxSize;
            mMaximumMeshSizeWall = wallMaxSize;
        }

    }
}
