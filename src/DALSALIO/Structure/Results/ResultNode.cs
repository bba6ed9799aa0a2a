using System;
using Rhino.Geometry;
using ZenviNia;

namespace ZenviNia.Structure.Results
{
	/// <summary>
	/// A base class for a result of a node or element in a load case.
	/// </summary>
	public abstract class Result
		{
		/// <summary>
		/// The ID of the node or element.
		/// </summary>
		public int mID;

		/// <summary>
		/// The load case.
		/// </summary>
		public int mCase;

		/// <summary>
		/// Creates a new instance of the Result class.
		/// </summary>
		/// <param name="id">ID of the node or element.</param>
		/// <param name="loadCase">ID of the load case.</param>
		protected Result( int id, int loadCase )
			{
			// The ID is used as a node ID by the node results and as an element ID by the element
			// results.
			this.mID = id;
			// Held as a bare integer; nothing here checks that the load case exists.
			this.mCase = loadCase;
			}
		}

	/// <summary>
	/// A class to represent a 3d vector result for nodes.
	/// </summary>
	public class ResultNodeDisplacement : Result
		{
		/// <summary>
		/// Displacement components in X, Y and Z as supplied by the caller; no unit conversion is
		/// applied here.
		/// </summary>
		internal Vector3d mDisp;

		/// <summary>
		/// Creates a new instance of the ResultNodeDisplacement class.
		/// </summary>
		/// <param name="node">The node ID to which this result relates.</param>
		/// <param name="loadCase">The load case for the result.</param>
		/// <param name="x">The X component of the 3d vector.</param>
		/// <param name="y">The Y component of the 3d vector.</param>
		/// <param name="z">The Z component of the 3d vector.</param>
		public ResultNodeDisplacement( int node, int loadCase, double x, double y, double z ) : base( node, loadCase )
			{
			// Keeps the three components in one Vector3d so consumers can use vector operations
			// such as length for display scaling.
			this.mDisp = new Vector3d( x, y, z );
			}

		/// <summary>
		/// Converts this result to a string.
		/// </summary>
		/// <returns>A string representing this result.</returns>
		public override String ToString()
			{
			// Prints all three components, each formatted with ggBasic.ni, so the output does not
			// vary with the thread's default formatting.
			return "Node " + this.mID + ", case " + this.mCase + ": Disp (X, Y) = (" + this.mDisp.X.ToString( ggBasic.ni ) + ", " + this.mDisp.Y.ToString( ggBasic.ni ) + ", " + this.mDisp.Z.ToString( ggBasic.ni );
			}
		}

	/// <summary>
	/// A class to represent a 3d vector result for nodes.
	/// </summary>
	public class ResultNodeRotation : Result
		{
		/// <summary>
		/// Rotation components about X, Y and Z, stored unconverted.
		/// </summary>
		internal Vector3d mRotn;

		/// <summary>
		/// Creates a new instance of the ResultNodeRotation class.
		/// </summary>
		/// <param name="node">The node ID to which this result relates.</param>
		/// <param name="loadCase">The load case for the result.</param>
		/// <param name="x">The X component of the 3d vector.</param>
		/// <param name="y">The Y component of the 3d vector.</param>
		/// <param name="z">The Z component of the 3d vector.</param>
		public ResultNodeRotation( int node, int loadCase, double x, double y, double z ) : base( node, loadCase )
			{
			// Packs the three rotation components into one Vector3d, matching the layout of
			// ResultNodeDisplacement.
			this.mRotn = new Vector3d( x, y, z );
			}

		/// <summary>
		/// Converts this result to a string.
		/// </summary>
		/// <returns>A string representing this result.</returns>
		public override String ToString()
			{
			// Uses the same layout and ggBasic.ni formatting as the displacement string, so logs
			// can be compared line by line.
			return "Node " + this.mID + ", case " + this.mCase + ": Rotn (X, Y) = (" + this.mRotn.X.ToString( ggBasic.ni ) + ", " + this.mRotn.Y.ToString( ggBasic.ni ) + ", " + this.mRotn.Z.ToString( ggBasic.ni );
			}
		}

	/// <summary>
	/// A class to represent a 3d vector result for nodes.
	/// </summary>
	public class ResultNodeReactionForce : Result
		{
		/// <summary>
		/// Reaction force components in X, Y and Z, stored unconverted.
		/// </summary>
		internal Vector3d mForce;

		/// <summary>
		/// Creates a new instance of the ResultNodeReactionForce class.
		/// </summary>
		/// <param name="node">The node ID to which this result relates.</param>
		/// <param name="loadCase">The load case for the result.</param>
		/// <param name="x">The X component of the 3d vector.</param>
		/// <param name="y">The Y component of the 3d vector.</param>
		/// <param name="z">The Z component of the 3d vector.</param>
		public ResultNodeReactionForce( int node, int loadCase, double x, double y, double z ) : base( node, loadCase )
			{
			// The vector holds the force components in the same order as they are passed in.
			this.mForce = new Vector3d( x, y, z );
			}

		/// <summary>
		/// Converts this result to a string.
		/// </summary>
		/// <returns>A string representing this result.</returns>
		public override String ToString()
			{
			// Formatting matches the other node results.
			return "Node " + this.mID + ", case " + this.mCase + ": Force (X, Y) = (" + this.mForce.X.ToString( ggBasic.ni ) + ", " + this.mForce.Y.ToString( ggBasic.ni ) + ", " + this.mForce.Z.ToString( ggBasic.ni );
			}
		}

	/// <summary>
	/// A class to represent a 3d vector result for nodes.
	/// </summary>
	public class ResultNodeReactionMoment : Result
		{
		/// <summary>
		/// Reaction moment components about X, Y and Z, stored unconverted.
		/// </summary>
		internal Vector3d mMoment;

		/// <summary>
		/// Creates a new instance of the ResultNodeReactionMoment class.
		/// </summary>
		/// <param name="node">The node ID to which this result relates.</param>
		/// <param name="loadCase">The load case for the result.</param>
		/// <param name="x">The X component of the 3d vector.</param>
		/// <param name="y">The Y component of the 3d vector.</param>
		/// <param name="z">The Z component of the 3d vector.</param>
		public ResultNodeReactionMoment( int node, int loadCase, double x, double y, double z ) : base( node, loadCase )
			{
			// The vector holds the moment components in the same order as they are passed in.
			this.mMoment = new Vector3d( x, y, z );
			}

		/// <summary>
		/// Converts this result to a string.
		/// </summary>
		/// <returns>A string representing this result.</returns>
		public override String ToString()
			{
			// Formatting matches the other node results.
			return "Node " + this.mID + ", case " + this.mCase + ": Moment (X, Y) = (" + this.mMoment.X.ToString( ggBasic.ni ) + ", " + this.mMoment.Y.ToString( ggBasic.ni ) + ", " + this.mMoment.Z.ToString( ggBasic.ni );
			}
		}
		
	/// <summary>
	/// A class to represent start and end 3d vector results for elements.
	/// </summary>
	public class ResultElemDisplacement : Result
		{
		/// <summary>
		/// Displacement at the start end of the element.
		/// </summary>
		internal Vector3d mDispStart;
		/// <summary>
		/// Displacement at the far end; start and end are never swapped here, so the caller's end
		/// order is kept.
		/// </summary>
		internal Vector3d mDispEnd;

		/// <summary>
		/// Creates a new instance of the ResultElemDisplacement class.
		/// </summary>
		/// <param name="node">The element ID to which this result relates.</param>
		/// <param name="loadCase">The load case for the result.</param>
		/// <param name="startX">The X component of the 3d vector.</param>
		/// <param name="startY">The Y component of the 3d vector.</param>
		/// <param name="startZ">The Z component of the 3d vector.</param>
		/// <param name="endX">The X component of the 3d vector.</param>
		/// <param name="endY">The Y component of the 3d vector.</param>
		/// <param name="endZ">The Z component of the 3d vector.</param>
		public ResultElemDisplacement( int node, int loadCase, double startX, double startY, double startZ, double endX, double endY, double endZ ) : base( node, loadCase )
			{
			// The first three values always go to the start end.
			this.mDispStart = new Vector3d( startX, startY, startZ );
			// The last three values always go to the end.
			this.mDispEnd = new Vector3d( endX, endY, endZ );
			}

		/// <summary>
		/// Converts this result to a string.
		/// </summary>
		/// <returns>A string representing this result.</returns>
		public override String ToString()
			{
			// The ID and load case are printed again before the end values, so both halves can be
			// read on their own.
			return "Ele " + this.mID + ", case " + this.mCase + ": Disp (st, end) = (" + this.mDispStart.X.ToString( ggBasic.ni ) + ", " + this.mDispStart.Y.ToString( ggBasic.ni ) + ", " + this.mDispStart.Z.ToString( ggBasic.ni ) + "), (" + this.mID + ", " + this.mCase + ": " + this.mDispEnd.X.ToString( ggBasic.ni ) + ", " + this.mDispEnd.Y.ToString( ggBasic.ni ) + ", " + this.mDispEnd.Z.ToString( ggBasic.ni );
			}
		}

	/// <summary>
	/// A class to represent start and end 3d vector results for elements.
	/// </summary>
	public class ResultElemRotation : Result
		{
		/// <summary>
		/// Rotation at the start end of the element.
		/// </summary>
		internal Vector3d mRotnStart;
		/// <summary>
		/// Rotation at the far end of the element.
		/// </summary>
		internal Vector3d mRotnEnd;

		/// <summary>
		/// Creates a new instance of the ResultElemRotation class.
		/// </summary>
		/// <param name="node">The element ID to which this result relates.</param>
		/// <param name="loadCase">The load case for the result.</param>
		/// <param name="startX">The X component of the 3d vector.</param>
		/// <param name="startY">The Y component of the 3d vector.</param>
		/// <param name="startZ">The Z component of the 3d vector.</param>
		/// <param name="endX">The X component of the 3d vector.</param>
		/// <param name="endY">The Y component of the 3d vector.</param>
		/// <param name="endZ">The Z component of the 3d vector.</param>
		public ResultElemRotation( int node, int loadCase, double startX, double startY, double startZ, double endX, double endY, double endZ ) : base( node, loadCase )
			{
			// The first three values always go to the start end.
			this.mRotnStart = new Vector3d( startX, startY, startZ );
			// The last three values always go to the end.
			this.mRotnEnd = new Vector3d( endX, endY, endZ );
			}

		/// <summary>
		/// Converts this result to a string.
		/// </summary>
		/// <returns>A string representing this result.</returns>
		public override String ToString()
			{
			// Same layout as the element displacement string, with rotation values.
			return "Ele " + this.mID + ", case " + this.mCase + ": Rotn (st, end) = (" + this.mRotnStart.X.ToString( ggBasic.ni ) + ", " + this.mRotnStart.Y.ToString( ggBasic.ni ) + ", " + this.mRotnStart.Z.ToString( ggBasic.ni ) + "), (" + this.mID + ", " + this.mCase + ": " + this.mRotnEnd.X.ToString( ggBasic.ni ) + ", " + this.mRotnEnd.Y.ToString( ggBasic.ni ) + ", " + this.mRotnEnd.Z.ToString( ggBasic.ni );
			}
		}

	/// <summary>
	/// A class to represent a 3d vector force result for 2d elements.
	/// </summary>
	public class ResultElem2dForce : Result
		{
		/// <summary>
		/// In-plane force: X holds xx, Y holds yy and Z holds xy. Z here is not an out-of-plane
		/// direction.
		/// </summary>
		internal Vector3d mForce;
		/// <summary>
		/// Position code: x=0, y=1, xy=2. It is stored as given and not range-checked.
		/// </summary>
		internal int mPos;

		/// <summary>
		/// Creates a new instance of the ResultElem2dForce class.
		/// </summary>
		/// <param name="elem">The element ID to which this result relates.</param>
		/// <param name="loadCase">The load case for the result.</param>
		/// <param name="pos">x=0, y=1, xy=2.</param>
		/// <param name="xx">The X component of the 3d vector.</param>
		/// <param name="yy">The Y component of the 3d vector.</param>
		/// <param name="xy">The Z component of the 3d vector.</param>
		public ResultElem2dForce( int elem, int loadCase, int pos, double xx, double yy, double xy ) : base( elem, loadCase )
			{
			// The position is stored first so each record keeps the code it was built with.
			this.mPos = pos;
			// The shear term xy is placed in the vector's Z slot.
			this.mForce = new Vector3d( xx, yy, xy );
			}

		/// <summary>
		/// Converts this result to a string.
		/// </summary>
		/// <returns>A string representing this result.</returns>
		public override String ToString()
			{
			// Prints the position code, followed by xx, yy and xy in the X, Y and Z order.
			return "Elem " + this.mID + ", case " + this.mCase + ": Pos " + this.mPos + ", Force (X, Y) = (" + this.mForce.X.ToString( ggBasic.ni ) + ", " + this.mForce.Y.ToString( ggBasic.ni ) + ", " + this.mForce.Z.ToString( ggBasic.ni );
			}
		}

	/// <summary>
	/// A class to represent a 3d vector moment result for 2d elements.
	/// </summary>
	public class ResultElem2dMoment : Result
		{
		/// <summary>
		/// Plate moment: X holds xx, Y holds yy and Z holds xy.
		/// </summary>
		internal Vector3d mMoment;
		/// <summary>
		/// Position code: x=0, y=1, xy=2. It is not range-checked.
		/// </summary>
		internal int mPos;

		/// <summary>
		/// Creates a new instance of the ResultElem2dMoment class.
		/// </summary>
		/// <param name="elem">The element ID to which this result relates.</param>
		/// <param name="loadCase">The load case for the result.</param>
		/// <param name="pos">x=0, y=1, xy=2.</param>
		/// <param name="xx">The X component of the 3d vector.</param>
		/// <param name="yy">The Y component of the 3d vector.</param>
		/// <param name="xy">The Z component of the 3d vector.</param>
		public ResultElem2dMoment( int elem, int loadCase, int pos, double xx, double yy, double xy ) : base( elem, loadCase )
			{
			this.mPos = pos;
			// The twisting term xy is placed in the vector's Z slot.
			this.mMoment = new Vector3d( xx, yy, xy );
			}

		/// <summary>
		/// Converts this result to a string.
		/// </summary>
		/// <returns>A string representing this result.</returns>
		public override String ToString()
			{
			// Prints the position code, followed by the moment terms in the order xx, yy, xy.
			return "Elem " + this.mID + ", case " + this.mCase + ": Pos " + this.mPos + ", Mmnt (X, Y) = (" + this.mMoment.X.ToString( ggBasic.ni ) + ", " + this.mMoment.Y.ToString( ggBasic.ni ) + ", " + this.mMoment.Z.ToString( ggBasic.ni );
			}
		}

	/// <summary>
	/// A class to represent a 2d vector shear result for 2d elements.
	/// </summary>
	public class ResultElem2dShear : Result
		{
		/// <summary>
		/// Transverse shear has only two components, so it uses Vector2d rather than Vector3d.
		/// </summary>
		internal Vector2d mShear;
		/// <summary>
		/// Position code: x=0, y=1.
		/// </summary>
		internal int mPos;

		/// <summary>
		/// Creates a new instance of the ResultElem2dShear class.
		/// </summary>
		/// <param name="elem">The element ID to which this result relates.</param>
		/// <param name="loadCase">The load case for the result.</param>
		/// <param name="pos">x=0, y=1.</param>
		/// <param name="x">The X component of the 2d vector.</param>
		/// <param name="y">The Y component of the 2d vector.</param>
		public ResultElem2dShear( int elem, int loadCase, int pos, double x, double y ) : base( elem, loadCase )
			{
			this.mPos = pos;
			this.mShear = new Vector2d( x, y );
			}

		/// <summary>
		/// Converts this result to a string.
		/// </summary>
		/// <returns>A string representing this result.</returns>
		public override String ToString()
			{
			// Prints only two components, matching the Vector2d.
			return "Elem " + this.mID + ", case " + this.mCase + ": Pos " + this.mPos + ", Shear (x,y) = (" + this.mShear.X.ToString( ggBasic.ni ) + ", " + this.mShear.Y.ToString( ggBasic.ni );
			}
		}
	}
