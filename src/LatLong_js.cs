/*
 * Places an object on a sphere of radius myradius, using the latitude and longitude read each
 * frame from a ControlGPS on the main camera.
 */
using System;
using UnityEngine;

[Serializable]
public class LatLong_js : MonoBehaviour
{
  public Transform myobject;
  public float myradius;
  public float mylatitude;
  public float mylongitude;
  private ControlGPS Data;
  private float xPos;
  private float zPos;
  private float yPos;

  public LatLong_js()
  {
    myradius = 5f;
  }

  public virtual void Start()
  {
    Data = (ControlGPS) Camera.main.GetComponent(typeof(ControlGPS));
  }

  public virtual void Update()
  {
    mylatitude = Data.lat1;
    mylongitude = Data.lon1;
    // Subtracting about a quarter turn makes y equal r·sin(latitude). For example, a latitude of
    // 90 gives about (0, 5, 0), and latitude 0 with longitude 0 gives (-5, 0, 0).
    mylatitude = ((float)Math.PI * mylatitude) / 180f - 1.5707958f;
    mylongitude = ((float)Math.PI * mylongitude) / 180f;
    xPos = myradius * Mathf.Sin(mylatitude) * Mathf.Cos(mylongitude);
    zPos = myradius * Mathf.Sin(mylatitude) * Mathf.Sin(mylongitude);
    yPos = myradius * Mathf.Cos(mylatitude);
    myobject.localPosition = new Vector3(
      xPos,
      yPos,
      zPos
    );
  }

  public virtual void Main()
  {
  }
}
