/*
 * Scrolls a column of tick objects up or down so that an eased display speed moves toward the
 * speed read from a ControlGPS on the main camera. Ticks that leave the window are moved to the
 * other end of the column, which keeps the scale endless, and three named ticks refresh their
 * labels as they wrap.
 */
using System;
using UnityEngine;

[Serializable]
public class HUDdisplayController : MonoBehaviour
{
  public GameObject[] objects;
  public TextMesh[] labels;
  private ControlGPS Data;
  private int mult;
  private float currentSpd;

  public HUDdisplayController()
  {
    mult = 1;
  }

  public virtual void Start()
  {
    // Update reads Data every frame, so the main camera must carry a ControlGPS.
    Data = (ControlGPS) Camera.main.GetComponent(typeof(ControlGPS));
  }

  public virtual void Update()
  {
    // This is a dead band: nothing moves while currentSpd is within 0.49 of Data.d, so the scale
    // stops once it is close enough.
    if (currentSpd < Data.d - 0.49f || !(currentSpd <= Data.d + 0.49f))
    {
      for (var i = 0; i < objects.Length; i++)
      {
        float y;
        if (!(currentSpd <= Data.d))
        {
          // Speed eases toward Data.d once per frame, on the first element, so every element in
          // this frame scrolls using the same difference.
          if (i == 0) currentSpd -= Time.deltaTime * (currentSpd - Data.d);
          // For example, with currentSpd eased from 100 to 99 against a Data.d of 50 at a
          // deltaTime of 0.02, each tick drops 0.02 × 49 / 10 = 0.098 units. The x and z values
          // are reset to zero.
          y = objects[i].transform.localPosition.y - Time.deltaTime * ((currentSpd - Data.d) / 10f);
          objects[i].transform.localPosition = new Vector3(0f, y, 0f);
          // Below -8, a tick wraps to one unit above its neighbour at i+1, or above the first tick
          // when it is the last one, which keeps the column contiguous.
          if (!(objects[i].transform.localPosition.y >= -8))
          {
            if (i < objects.Length - 1)
            {
              var _newY_ = objects[i + 1].transform.localPosition.y + 1;
              var _pos_ = objects[i].transform.localPosition;
              _pos_.y = _newY_;
              objects[i].transform.localPosition = _pos_;
            }
            else
            {
              var _newY_ = objects[0].transform.localPosition.y + 1;
              var _pos_ = objects[i].transform.localPosition;
              _pos_.y = _newY_;
              objects[i].transform.localPosition = _pos_;
            }
            mult -= 10;
            // Only ticks named long3, long8 and long13 update labels 0, 1 and 2, each showing
            // currentSpd / 50, so a speed of 99 shows 1.98.
            if (objects[i].name == "long3") labels[0].text = string.Empty + (currentSpd / 50);
            else if (objects[i].name == "long8") labels[1].text = string.Empty + (currentSpd / 50);
            else if (objects[i].name == "long13") labels[2].text = string.Empty + (currentSpd / 50);
            print(mult + " decel");
          }
        }
        else if (!(currentSpd >= Data.d))
        {
          if (i == 0) currentSpd += Time.deltaTime * (Data.d - currentSpd);
          y = objects[i].transform.localPosition.y + Time.deltaTime * ((Data.d - currentSpd) / 10f);
          objects[i].transform.localPosition = new Vector3(0f, y, 0f);
          // This mirrors the downward wrap: above 7, a tick moves one unit below its neighbour at
          // i-1, or below the last tick when it is the first one.
          if (!(objects[i].transform.localPosition.y <= 7))
          {
            if (i > 0)
            {
              var _newY_ = objects[i - 1].transform.localPosition.y - 1;
              var _pos_ = objects[i].transform.localPosition;
              _pos_.y = _newY_;
              objects[i].transform.localPosition = _pos_;
            }
            else
            {
              var _newY_ = objects[objects.Length - 1].transform.localPosition.y - 1;
              var _pos_ = objects[i].transform.localPosition;
              _pos_.y = _newY_;
              objects[i].transform.localPosition = _pos_;
            }
            mult += 10;
            if (objects[i].name == "long3") labels[0].text = string.Empty + (currentSpd / 50);
            else if (objects[i].name == "long8") labels[1].text = string.Empty + (currentSpd / 50);
            else if (objects[i].name == "long13") labels[2].text = string.Empty + (currentSpd / 50);
            print(mult + " accel");
          }
        }
      }
    }
  }

  public virtual void Main()
  {
  }
}
