/*
 * Keeps a running point total saved in PlayerPrefs under "Point". InitPoint adds a starting amount
 * to it, and Change adds any delta to the saved value.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class PointManager : MonoBehaviour
{
		public void InitPoint(){
				// Defaults to 10 when unset, and is added to the total rather than assigned, so
				// each call adds it again.
				int Init_Point = PlayerPrefs.GetInt("Init_Point",10);
            
            Change(Init_Point);
		}

		
    public void AddEventReturnGame ()
    {
        DateTime now = DateTime.Now;
        
        String day = "";
        
        day = day + now.Month + now.Day;
    }
    
    public void Change (int point)
    {
        int tmpCount = PlayerPrefs.GetInt ("Point", 0);
        PlayerPrefs.SetInt ("Point", tmpCount + point);
    }
    

}
