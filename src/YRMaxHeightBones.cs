/*
 * Holds a table of integer bone values per pose and hollow level and looks them up, either exactly
 * or blended between neighbouring entries. Init must run before any lookup, since it allocates
 * DATA and copies the static fields into it; changing a field afterwards has no effect on DATA
 * until Init runs again.
 */
using UnityEngine;

public class YRMaxHeightBones  {

	//HOLLOW 0
	public static int BONE_P1_H0 = 33;
	public static int BONE_P2_H0 = 32;
	public static int BONE_P3_H0 = 32;
	public static int BONE_P4_H0 = 35;
	public static int BONE_P5_H0 = 35;

	//HOLLOW 1
	public static int BONE_P1_H1 = 33;
	public static int BONE_P2_H1 = 30;
	public static int BONE_P3_H1 = 26;
	public static int BONE_P4_H1 = 20;
	public static int BONE_P5_H1 = 20;

	//HOLLOW 2
	public static int BONE_P1_H2 = 33;
	public static int BONE_P2_H2 = 29;
	public static int BONE_P3_H2 = 26;
	public static int BONE_P4_H2 = 20;
	public static int BONE_P5_H2 = 19;

	//HOLLOW 3
	public static int BONE_P1_H3 = 33;
	public static int BONE_P2_H3 = 27;
	public static int BONE_P3_H3 = 25;
	public static int BONE_P4_H3 = 20;
	public static int BONE_P5_H3 = 18;

	//HOLLOW 4
	public static int BONE_P1_H4 = 33;
	public static int BONE_P2_H4 = 26;
	public static int BONE_P3_H4 = 23;
	public static int BONE_P4_H4 = 19;
	public static int BONE_P5_H4 = 17;

	//HOLLOW 5
	public static int BONE_P1_H5 = 33;
	public static int BONE_P2_H5 = 27;
	public static int BONE_P3_H5 = 22;
	public static int BONE_P4_H5 = 19;
	public static int BONE_P5_H5 = 17;

	public static int[,] DATA;

	public static void Init()
	{

		// Rows are the five poses (P1 to P5) and columns the six hollow levels (H0 to H5).
		DATA = new int[ 5 , 6 ];

		DATA[ 0 , 0 ] = BONE_P1_H0;
		DATA[ 0 , 1 ] = BONE_P1_H1;
		DATA[ 0 , 2 ] = BONE_P1_H2;
		DATA[ 0 , 3 ] = BONE_P1_H3;
		DATA[ 0 , 4 ] = BONE_P1_H4;
		DATA[ 0 , 5 ] = BONE_P1_H5;

		
		DATA[ 1 , 0 ] = BONE_P2_H0;
		DATA[ 1 , 1 ] = BONE_P2_H1;
		DATA[ 1 , 2 ] = BONE_P2_H2;
		DATA[ 1 , 3 ] = BONE_P2_H3;
		DATA[ 1 , 4 ] = BONE_P2_H4;
		DATA[ 1 , 5 ] = BONE_P2_H5;


		DATA[ 2 , 0 ] = BONE_P3_H0;
		DATA[ 2 , 1 ] = BONE_P3_H1;
		DATA[ 2 , 2 ] = BONE_P3_H2;
		DATA[ 2 , 3 ] = BONE_P3_H3;
		DATA[ 2 , 4 ] = BONE_P3_H4;
		DATA[ 2 , 5 ] = BONE_P3_H5;

		DATA[ 3 , 0 ] = BONE_P4_H0;
		DATA[ 3 , 1 ] = BONE_P4_H1;
		DATA[ 3 , 2 ] = BONE_P4_H2;
		DATA[ 3 , 3 ] = BONE_P4_H3;
		DATA[ 3 , 4 ] = BONE_P4_H4;
		DATA[ 3 , 5 ] = BONE_P4_H5;

		DATA[ 4 , 0 ] = BONE_P5_H0;
		DATA[ 4 , 1 ] = BONE_P5_H1;
		DATA[ 4 , 2 ] = BONE_P5_H2;
		DATA[ 4 , 3 ] = BONE_P5_H3;
		DATA[ 4 , 4 ] = BONE_P5_H4;
		DATA[ 4 , 5 ] = BONE_P5_H5;

	}

	public static int getBoneIndex( int _hollow , int _pose )
	{

		// Pose is 1-based here while hollow is 0-based, so hollow 2 with pose 1 reads DATA[0,2].
		return DATA[ _pose - 1, _hollow ];

	}

	public static float getBoneIndex( float _hollow , float _pose )
	{

		// The float overload takes a 0-based pose and shifts it to match the 1-based int overload.
		// _hollow must be non-negative with its integer part a valid column, since hollowA is
		// never clamped.
		_pose++;

		float res = 0f;

		int hollowA = (int)_hollow;
		int hollowB = hollowA + 1;
		if( hollowB > YRWaveData.NB_HOLLOW - 1 )
		{
		
			hollowB = YRWaveData.NB_HOLLOW - 1;
		}

		int poseA = (int)_pose;
		int poseB = poseA + 1;

		if( poseA > YRWaveData.NB_POSES - 1 )
		{
		
			poseA = YRWaveData.NB_POSES - 1;
		}

		if( poseB > YRWaveData.NB_POSES - 1 )
		{
			
			poseB = YRWaveData.NB_POSES - 1;
		}

		//=> X
		float ratioHollow = _hollow - hollowA;
		float ratioHollowMax = getBoneIndex( hollowA , poseA ) * ( 1f - ratioHollow ) + getBoneIndex( hollowB , poseA ) * ratioHollow;
		
		float ratioHollowMin = getBoneIndex( hollowA , poseB ) * ( 1f - ratioHollow ) + getBoneIndex( hollowB , poseB ) * ratioHollow;
		
		float ratioPose = _pose - poseA;

		//=> Y
		res = ( ratioHollowMax * ( 1 - ratioPose ) + ( ratioHollowMin * ratioPose ) );

		return res;
	
	}
}
