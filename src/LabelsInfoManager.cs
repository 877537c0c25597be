using System;
using System.Resources;

using Vuforia;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one label's text and positions. NGui3DPosition drives both the Y ordering and the slot
/// choice; the other two positions are only recorded.
/// </summary>
public class LabelInfo{
	private string titleLabel;
	private Vector3 position3DNGUI;
	private Vector3 nGui3DPosition;
	private Vector3 original3DPosition = Vector3.zero;
	private Vector3 camera2DPosition = Vector3.zero;
	private bool isPlaced;

	public LabelInfo(string _titleLabel, Vector3 _pos3DNGUI) {
		titleLabel = _titleLabel;
		nGui3DPosition = _pos3DNGUI;
		isPlaced = false;
	}

	/// <summary>
	/// Used for the empty slots of the left and right columns, which start with IsPlaced false.
	/// </summary>
	public LabelInfo () {
		titleLabel = string.Empty;
		nGui3DPosition = Vector3.zero;
		isPlaced = false;
	}

	public string TitleLabel{
		get {return titleLabel;} set { titleLabel = value;}
	}

	public Vector3 NGui3DPosition {
		get {return nGui3DPosition;} set { nGui3DPosition = value;}
	}

	public Vector3 Original3DPosition {
		get {return original3DPosition;} set { original3DPosition = value;}
	}

	public Vector3 Camera2DPosition {
		get {return camera2DPosition;} set { camera2DPosition = value;}
	}
	
	public bool IsPlaced {
		get {return isPlaced;} set { isPlaced = value;}
	}
}

public class LabelsInfoManager {
	/// <summary>
	/// These three lists stay null until getLabelsToPlaced has run once.
	/// </summary>
	private List<LabelInfo> listLabelsHumanParts;
	private List<LabelInfo> listLabelsLeft;
	private List<LabelInfo> listLabelsRight;

	//Yinbound and YinfoundBpund para colocar cada botón en su sitio
	private List<float> listYPositions;

	//Number labels per side
	private float numberLabelsPerSide = 12.0f;

	/// <summary>
	/// lYpositions must be in descending order, since findNearest looks for v1 &gt;= y &gt;= v2
	/// between neighbours.
	/// </summary>
	public LabelsInfoManager(List<float> lYpositions) {
		listYPositions = lYpositions;
	}

	public List<LabelInfo> ListLabelsHumanParts {
		get {return listLabelsHumanParts;}
	}

	public List<LabelInfo> ListLabelsLeft {
		get {return listLabelsLeft;}
	}

	public List<LabelInfo> ListLabelsRight {
		get {return listLabelsRight;}
	}

	public void getLabelsToPlaced(AnatomySharedData.TYPE_SYSTEM tSystem) {
		//Get GameObjects of the system
		List<GameObject> gameObjectsOrgans = new List<GameObject>();
		// All three lists are rebuilt on every call, so earlier placements are discarded. Only
		// MBUs that have a GameObject get a label.
		listLabelsHumanParts = new List<LabelInfo>();
		MBU[] mbu_systems = MainActivity.getInstance().managerMBUs.getSystemMBU(tSystem);
		for(int i=0;i<mbu_systems.Length;i++) {
			if (mbu_systems[i].MBU_GO != null)
				gameObjectsOrgans.Add(mbu_systems[i].MBU_GO);
		}

		//Map the labels parts with current system
		foreach (GameObject goOrgan in gameObjectsOrgans) {
			// The point goes from world to viewport through the main camera, then back to world
			// through the NGUI camera, so labels share the GUI's coordinate space.
			var screenPoint   = MainActivity.getInstance().mainCamera.WorldToViewportPoint(goOrgan.transform.position);
			var guiPosition   = MainActivity.getInstance().cameraNGUI.ViewportToWorldPoint(screenPoint);
			
			//Remove _left string to this names -> we only need one by each bilateral organ -> only left.
            string organName  = goOrgan.name.Replace("_left", string.Empty);
			string titleLabel = Language.Get(organName, AnatomySharedData.getNameSystem(tSystem) + "_System").ToUpper();
            
			LabelInfo nLabel = new LabelInfo(titleLabel, guiPosition);
			nLabel.Original3DPosition = goOrgan.transform.position;
			nLabel.Camera2DPosition = screenPoint;
			listLabelsHumanParts.Add(nLabel);
		}
		
		// Sorted by descending NGUI Y, so within each group in placedLabels the higher organs
		// claim slots first.
		listLabelsHumanParts.Sort(CompareLabelByY);

		placedLabels();
	}
	
	/// <summary>
	/// Returns 1 when label1 is lower, which puts it after label2.
	/// </summary>
	private static int CompareLabelByY(LabelInfo label1, LabelInfo label2){
		if(label1.NGui3DPosition.y < label2.NGui3DPosition.y) return 1;		
		else if(label1.NGui3DPosition.y > label2.NGui3DPosition.y) return -1;
		else return 0;
	}
	
	/*Find the range between listYpositions and return the nearest tuple. Return nearest index*/	
	private int findNearest(float yPos){

	 	// Stays -1 when yPos lies above the first entry or below the last, or when the list has
	 	// fewer than two entries. Example: {1.0, 0.8, 0.6} with y 0.7 gives 1.
	 	int resultIndex = -1;
		
		for(int i = 0; i < listYPositions.Count-1; i++) {
			float v1 = listYPositions[i];
			float v2 = listYPositions[i+1];
			
			if((v1 >= yPos) && (v2 <= yPos)) {
				resultIndex = i;
				break;
			}
		}

		return resultIndex;
	}
	
	//Find the nearest label representation without replacement
	private int[] findFreeLabel(int indexPosition, int directionToFind)  {
	   //result[0] = index found result[1] = LEFT = 0 RIGHT = 1
	   int[] result = {-1, 0};

	   // From start 5 the probes go 5, 6, 4, 7, 3, 8, 2 and so on. Once a probe leaves
	   // 0..numberLabelsPerSide-1 the loop ends and result[0] stays -1.
	   int jumps = 1;
	   int item = 1;
	   int newIndex = indexPosition;
	   bool subStep = true;

	   while((newIndex > -1) && (newIndex < numberLabelsPerSide)) {

        if(directionToFind == 0) { //If we attend to trace in left direction we only attend to free positions on left circle
             if(!listLabelsLeft[newIndex].IsPlaced) { //Found free position to put represetntation on left zone (zero - left circle opened)
                  result[0] = newIndex; 
                  result[1] = 0;
                  break;
	            }

        } else if (directionToFind == 1) { //We attempt to traceability from center -> first left (LEFT -> RIGHT)
             if(!listLabelsLeft[newIndex].IsPlaced) { //Found free position to put representation on left zone (zero - left circle opened)
                 result[0] = newIndex; 
                 result[1] = 0;
                 break;
	         } else if(!listLabelsRight[newIndex].IsPlaced) { //Found free position to put represetntation on right zone
                 result[0] = newIndex; 
                 result[1] = 1;
                 break;                
	         }

        } else if(directionToFind == 2) { //We attend to trace in right direction we only attend to free positions on right circle
              if(!listLabelsRight[newIndex].IsPlaced) { //Found free position to put represetntation on right zone
                  result[0] = newIndex; 
                  result[1] = 1;
                  break;
	          }
        }

        if(subStep) {
	        newIndex = indexPosition + jumps;
	        if((indexPosition - item) >= 0) subStep = false;
   	        jumps++;
        } else {
            newIndex = indexPosition - item;
			if((indexPosition + jumps) < numberLabelsPerSide) subStep = true;
   	        item++;
        }
        
        if(newIndex >= numberLabelsPerSide && newIndex < 0) {
            result[0] = -1; //No free positions -> indexPosition = -1;
            break;
        }
       }
	   
	   return result;
	}
	
	private void updateLabelInfo(LabelInfo labelToUpdate, int direction) {
		int nearestPositionBox = findNearest(labelToUpdate.NGui3DPosition.y);
		
		// findNearest returns at most listYPositions.Count-2, so with 14 or more entries it can
		// return indexes past the slot count; those are rejected here.
		if(nearestPositionBox > -1 && nearestPositionBox < numberLabelsPerSide) { //Index is between 0..11 nearestPositionBox is the nearest index
			int[] tArray = findFreeLabel(nearestPositionBox, direction);
			int foundIndex = tArray[0];
			
			if(foundIndex > -1) { //We find a free index to represent a label - representation with no replacement
			   // The slot takes the organ's title and NGUI position, and the organ's own label
			   // stays unchanged.
			   if(tArray[1] == 0) {  //Left
			   		listLabelsLeft[foundIndex].IsPlaced = true;
			   		listLabelsLeft[foundIndex].TitleLabel = labelToUpdate.TitleLabel;
			   		listLabelsLeft[foundIndex].NGui3DPosition = labelToUpdate.NGui3DPosition;
			   		
			   } else { //Right
			   		listLabelsRight[foundIndex].IsPlaced = true;
			   		listLabelsRight[foundIndex].TitleLabel = labelToUpdate.TitleLabel;
			   		listLabelsRight[foundIndex].NGui3DPosition = labelToUpdate.NGui3DPosition;
			   }
			} else Debug.LogWarning("[WELLELOR LABELSINFOMANAGER updateLabelInfo] NOT FINAL RESULT FIND "); //No free positions
		} else Debug.LogWarning("[WELLELOR LABELSINFOMANAGER updateLabelInfo] INDEX POSITIONS FOR LABEL: " + labelToUpdate.TitleLabel + " NOT FOUND ");
	}
	
	/// <summary>
	/// Fresh slots on each call reset every IsPlaced flag.
	/// </summary>
	private void placedLabels() {
		listLabelsLeft = new List<LabelInfo>();
		listLabelsRight = new List<LabelInfo>();

		for(int i = 0; i < numberLabelsPerSide; i++){
			LabelInfo l = new LabelInfo();
			LabelInfo r = new LabelInfo();

			listLabelsLeft.Add(l);
			listLabelsRight.Add(r);
		}
		
		List<LabelInfo> fromCenter = new List<LabelInfo>();
		List<LabelInfo> fromLeft = new List<LabelInfo>();
		List<LabelInfo> fromRight = new List<LabelInfo>();
		
		// Labels with an NGUI x within ±0.05 count as centre and may go to either column.
		float tolerancePosGUI = 0.05f;
		
		//Set Center, Left and Right
		foreach(LabelInfo label in listLabelsHumanParts) {
			if (label.NGui3DPosition.x < -tolerancePosGUI) fromLeft.Add(label);
			else if (label.NGui3DPosition.x > tolerancePosGUI) fromRight.Add(label);
			else fromCenter.Add(label);
		}

		// Left organs go first, then centre, then right. Centre labels fill free left slots before
		// right ones, and they can take right slots before the right organs get to them.
		foreach(LabelInfo label in fromLeft) updateLabelInfo(label, 0);
		foreach(LabelInfo label in fromCenter) updateLabelInfo(label, 1);			
		foreach(LabelInfo label in fromRight) updateLabelInfo(label, 2);
	}
}
