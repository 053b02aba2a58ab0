/*
 * Poses a bodyboard wave mesh and measures zone heights from it. updateZones blends precomputed
 * bone translations by hollow and pose and applies the same values to every column through
 * YRWaveDisplay. calcZones walks one column's joint objects in the scene, finds where the profile
 * folds back, and derives two zone points geometrically. Each calcZones call appends one line to a
 * buffer that only grows, and getBuffer returns it.
 */
using UnityEngine;
using System;
using System.Globalization;

public class YRWaveCtrlZones_Bodyboard : YRWaveCtrl
{
	public YRWaveCtrlZones_Bodyboard():base(true)
	{
		__buffer=String.Empty;
		__waveMesh=GameObject.Find("WaveMesh").GetComponent<YRWaveMeshCtrl>();
		__waveDisplay=new YRWaveDisplay();
		YRWaveData.InitTranslates();
		YRZonesData.InitZonesBodyboard();
		__hollows=new float[YRWaveData.NB_COLUMNS];
		__heights=new float[YRWaveData.NB_COLUMNS];
		__stateAndTimes=new float[YRWaveData.NB_COLUMNS];
		__breakingTimes=new float[YRWaveData.NB_COLUMNS];
		__hollows0to1=new float[YRWaveData.NB_COLUMNS];
		return;
	}

	public void updateZones(int _minXView,float _dt,float _hollow,float _height,float _pose)
	{
		__viewX=_minXView;
		for(int numCol=0;numCol<YRWaveData.NB_COLUMNS;numCol++)
		{
			float tmp1=_hollow;
			__hollows[numCol]=tmp1;
			// The integer and fractional parts select two hollow rows and their blend weights; at
			// the last row hollow1 equals hollow0, so only one row is read. Example: hollow 2.25
			// gives rows 2 and 3, weighted 0.75 and 0.25.
			int hollow0=(int)(tmp1);
			int hollow1;
			float htmp1=tmp1-hollow0;
			if(hollow0<YRWaveData.NB_HOLLOW-1)
				hollow1=hollow0+1;
			else
				hollow1=hollow0;
			float tmp2=_height;
			__heights[numCol]=tmp2;
			float tmp3=_pose;
			__stateAndTimes[numCol]=tmp3;
			// Pose is split the same way: pose 0.5 gives poses 0 and 1, each weighted 0.5 through
			// tmp5 and tmp4.
			int pose0=(int)tmp3;
			int pose1;
			if(pose0<YRWaveData.NB_POSES-1)
				pose1=pose0+1;
			else
				pose1=pose0;
			float tmp4=tmp3-pose0;
			float tmp5=1f-tmp4;
			float haut1=1-htmp1;
			float posX=1f; // posX base : 1m...
			float transX=0f;
			float transY=0f; 
			Vector3 scale=Vector3.zero;
			for(int numBone=1;numBone<YRWaveData.NB_BONES-1;numBone++) // les extrémités de la vague sont des cubes...
			{
				// Each bone offset mixes four table entries: first across the two poses at each
				// hollow row, then across the two rows by haut1 and htmp1.
				float transX0=YRWaveData.GetTranslateX(numBone,hollow0,pose0)*tmp5+YRWaveData.GetTranslateX(numBone,hollow0,pose1)*tmp4;
				float transY0=YRWaveData.GetTranslateY(numBone,hollow0,pose0)*tmp5+YRWaveData.GetTranslateY(numBone,hollow0,pose1)*tmp4;
				
				float transX1=YRWaveData.GetTranslateX(numBone,hollow1,pose0)*tmp5+YRWaveData.GetTranslateX(numBone,hollow1,pose1)*tmp4;
				float transY1=YRWaveData.GetTranslateY(numBone,hollow1,pose0)*tmp5+YRWaveData.GetTranslateY(numBone,hollow1,pose1)*tmp4;
				
				transX=transX0*haut1+transX1*htmp1;
				transY=transY0*haut1+transY1*htmp1;
				scale=__waveDisplay.updateBone(numCol,numBone,posX,1f,transX,transY,1f); // scale.x et posX : 1 vers 1, scale.y et rotX : 0 vers 0
				// posX carries the product of the inverse x-scales returned so far. Example: bones
				// returning scale.x 2 and then 0.5 move posX from 1 to 0.5 and back to 1.
				posX*=1f/scale.x;
			}
			__waveDisplay.setColomnScale(numCol,tmp2);
		}
		
		return;
	}
	
	public void calcZones(int _numCol,float _hollow,float _height,float _pose)
	{
		const float e = 0.270f;
		const int STEP_INIT=0;
		const int STEP_1=1;
		const int STEP_2=2;
		
		// Joint 31 is the reference b0. Scanning starts once a bone's x exceeds it, and b0 is also
		// the fallback and lower bound for z1. Every joint looked up by name must exist, because
		// its transform is read without a null check.
		GameObject goB0=GameObject.Find("c0"+_numCol+"_joint31");
		Vector3 b0=goB0.transform.position;
		
		Vector3 z1=new Vector3(0f,0f,0f);
		Vector3 z2=new Vector3(0f,0f,0f);
		bool end=false;
		
		int indexBone=1;
		int step=STEP_INIT;
		
		Vector3 vM1=new Vector3(0f,0f,0f);
		float lastBotY=0f;
		bool firstOfColumn=true;
		
		
		
		while(!end && indexBone<YRWaveData.NB_BONES)
		{	
			GameObject goBone=GameObject.Find("c0"+_numCol+"_joint"+indexBone);
			Vector3 bone=new Vector3(goBone.transform.position.x,goBone.transform.position.y,goBone.transform.position.z);
			// The step checks are separate ifs in sequence, so a bone that switches the step is
			// also handled by the next step in the same pass.
			if(step==STEP_INIT && bone.x>b0.x)
			{
				step=STEP_1;
				firstOfColumn=true;
			}
			if(step==STEP_1)
			{
				// Trouve le point << plus haut >>
				int i=indexBone+1;
				// Scans forward for the first later joint whose x is at or behind this bone's x.
				// lastBone keeps the joint just before it, or stays at the origin if the very next
				// joint already qualifies.
				bool foundNext=false;
				Vector3 newBone=new Vector3(0f,0f,0f);
				Vector3 lastBone=new Vector3(0f,0f,0f);
				while(!foundNext && i<YRWaveData.NB_BONES)
				{
					GameObject goNewBone=GameObject.Find("c0"+_numCol+"_joint"+i);
					
					Vector3 _newBone=new Vector3(goNewBone.transform.position.x,goNewBone.transform.position.y,goNewBone.transform.position.z);
					newBone.x=_newBone.x;
					newBone.y=_newBone.y;
					newBone.z=_newBone.z;
					if(newBone.x<=bone.x)
						foundNext=true;
					else
					{
						lastBone.x=newBone.x;
						lastBone.y=newBone.y;
						lastBone.z=newBone.z;
						i++;
					}
				}
				if(foundNext)
				{
					// Example: lastBone (2,5), newBone (0,1) and bone.x 1 give topY = 5 + (1 -
					// 0)(5 - 1)/(0 - 2) = 3.
					float topY=lastBone.y+((bone.x-newBone.x)*(lastBone.y-newBone.y))/(newBone.x-lastBone.x);
					if(topY-bone.y>=e && !firstOfColumn)
					{
						// Calcule point0
						float a0=bone.x-vM1.x;
						// slope0 and c0 give the line through vM1 and this bone, and a1 and b1
						// give a line through topY at bone.x. (d0, d1) is where those lines meet.
						// The point is placed along the segment from vM1 to this bone, at the
						// fraction diff/la3. These are float divisions, so equal x values or a
						// zero lastHeight give infinity or NaN instead of an exception.
						float slope0=(bone.y-vM1.y)/a0;
						float c0=bone.y-slope0*bone.x;
						
						float a1=(topY-lastBotY)/a0;
						float b1=topY-a1*bone.x;
						
						float d1=(b1-a1*c0/slope0)/(1-a1/slope0);
						float d0=(d1-c0)/slope0;
						
						float la1=(float)Math.Sqrt((vM1.y-d1)*(vM1.y-d1)+(vM1.x-d0)*(vM1.x-d0));
						float lastHeight=lastBotY-vM1.y;
						float newHeight=e*la1/lastHeight;
						
						float diff=newHeight-la1;
						float la3=(float)Math.Sqrt((bone.y-vM1.y)*(bone.y-vM1.y)+(bone.x-vM1.x)*(bone.x-vM1.x));
						
						float ratio=diff/la3;
						float newY=ratio*(bone.y-vM1.y)+vM1.y;
						float newX=ratio*(bone.x-vM1.x)+vM1.x;
						
						
						z1.x=newX;
						z1.y=newY; // calcul point1
						step=STEP_2;
					}
					else
					{
						if(topY-bone.y>=e && firstOfColumn)
						{
							// On the first bone past b0, a gap of at least e puts z1 at b0 itself
							// instead of using the construction.
							z1.x=b0.x;
							z1.y=b0.y;
							step=STEP_2;
						}
						else
							lastBotY=topY;
						
					}
				}
				else // BIZARRE
				{
					// With no fold ahead, both points collapse to b0 and the walk ends.
					z1.x=b0.x;
					z1.y=b0.y;
					z1.z=b0.z;
					z2.x=b0.x;
					z2.y=b0.y;
					z2.z=b0.z;
					end=true;
				}
				firstOfColumn=false;
			}
			if(step==STEP_2)
			{
				int j=indexBone+1;
				bool foundNext=false;
				Vector3 newBone=new Vector3(0f,0f,0f);
				Vector3 lastBone=new Vector3(0f,0f,0f);
				while(!foundNext && j<YRWaveData.NB_BONES)
				{
					GameObject goNewBone=GameObject.Find("c0"+_numCol+"_joint"+j);
					
					Vector3 _newBone=new Vector3(goNewBone.transform.position.x,goNewBone.transform.position.y,goNewBone.transform.position.z);
					newBone.x=_newBone.x;
					newBone.y=_newBone.y;
					newBone.z=_newBone.z;
					if(newBone.x<=bone.x)
						foundNext=true;
					else
					{
						lastBone.x=newBone.x;
						lastBone.y=newBone.y;
						lastBone.z=newBone.z;
						j++;
					}
				}
				if(foundNext)
				{
					// botY subtracts the correction that topY adds. The zone ends at the first
					// bone whose gap to botY is at most e, and z2 is then offset by la2, the
					// distance from this bone to the intersection.
					float botY=lastBone.y-((bone.x-newBone.x)*(lastBone.y-newBone.y))/(newBone.x-lastBone.x);
					if(botY-bone.y<=e)
					{
						// Calcule point0
						float a0=bone.x-vM1.x;
						float slope0=(bone.y-vM1.y)/a0;
						float c0=bone.y-slope0*bone.x;
						
						float a1=(botY-lastBotY)/a0;
						float b1=botY-a1*bone.x;
						
						float d1=(b1-a1*c0/slope0)/(1-a1/slope0);
						float d0=(d1-c0)/slope0;
						
						float la1=(float)Math.Sqrt((vM1.y-d1)*(vM1.y-d1)+(vM1.x-d0)*(vM1.x-d0));
						float lastHeight=lastBotY-vM1.y;
						float newHeight=e*la1/lastHeight;
						
						float la2=(float)Math.Sqrt((bone.y-d1)*(bone.y-d1)+(bone.x-d0)*(bone.x-d0));
						
						float diff=newHeight-la2;
						float la3=(float)Math.Sqrt((bone.y-vM1.y)*(bone.y-vM1.y)+(bone.x-vM1.x)*(bone.x-vM1.x));
						
						float ratio=diff/la3;
						float newY=ratio*(bone.y-vM1.y)+vM1.y;
						float newX=ratio*(bone.x-vM1.x)+vM1.x;
						
						z2.x=newX;
						z2.y=newY; // calcul point1
						step=-1;
						end=true;
					}
					else
					{
						lastBotY=botY;
					}
				}
				else
				{
					Debug.Log("BIZARRE !!!");
					// With no fold ahead in this step, z2.y is -1 and is written to the buffer
					// unchanged.
					z2.x=-1f;
					z2.y=-1f;
					z2.z=-1f;
					end=true;
				}
				
			}
			vM1=bone;
			indexBone++;
		}
			
		int neededBone=YRMaxHeightBones.getBoneIndex((int)_hollow,(int)_pose);
		GameObject goNeededBone=GameObject.Find("c0"+_numCol+"_joint"+neededBone);

		// ATTENTION COLONNE A LENVERS...
		float tmp1=z1.y;
		// z1.y is raised to b0's height when it falls below it; z2.y is not clamped.
		if(tmp1<b0.y)
			z1.y=goB0.transform.position.y;
			
		// The output is C# source text, one call per column, built to be pasted back in as data.
		// Floats use the invariant culture's ToString.
		__buffer+="setZoneInfo("+_hollow.ToString(CultureInfo.InvariantCulture)+", "+_pose.ToString(CultureInfo.InvariantCulture)+", "+_height.ToString(CultureInfo.InvariantCulture)+"f, "+goB0.transform.position.y.ToString(CultureInfo.InvariantCulture)+"f, "+z1.y.ToString(CultureInfo.InvariantCulture)+"f, "+z2.y.ToString(CultureInfo.InvariantCulture)+"f, "+goNeededBone.transform.position.y.ToString(CultureInfo.InvariantCulture)+"f);\n";
		
		return;
	}
	
	public string getBuffer()
	{
		return __buffer;
	}
}
