/*
 * Copies a target's rotation and position onto this object every frame, axis by axis. Each group
 * has a master flag that forces its three axis flags back on every frame, so per-axis choices only
 * take effect while the master flag is off.
 */
using System;
using UnityEngine;

[Serializable]
public class Constrain_translate : MonoBehaviour
{
  /// <summary>
  /// Update reads this every frame, so it must be assigned before the first frame.
  /// </summary>
  public Transform target;
  public bool Rotation;
  public bool RotX;
  public bool RotY;
  public bool RotZ;
  public bool Position;
  public bool PosX;
  public bool PosY;
  public bool PosZ;

  public Constrain_translate()
  {
    Rotation = true;
    RotX = true;
    RotY = true;
    RotZ = true;
    Position = true;
    PosX = true;
    PosY = true;
    PosZ = true;
  }

  public virtual void Update()
  {
    if (Rotation)
    {
      RotX = true;
      RotY = true;
      RotZ = true;
    }
    if (!RotX || !RotY || !RotZ) Rotation = false;
    // Each enabled axis overwrites one quaternion component of the local rotation with the same
    // component of the target's world rotation, and w keeps its old value unless the check below
    // runs.
    if (RotX)
    {
      var _value_ = target.rotation.x;
      var _rot_ = transform.localRotation;
      _rot_.x = _value_;
      transform.localRotation = _rot_;
    }
    if (RotY)
    {
      var _value_ = target.rotation.y;
      var _rot_ = transform.localRotation;
      _rot_.y = _value_;
      transform.localRotation = _rot_;
    }
    if (RotZ)
    {
      var _value_ = target.rotation.z;
      var _rot_ = transform.localRotation;
      _rot_.z = _value_;
      transform.localRotation = _rot_;
    }
    // With all three axes on, w is copied too, at once, so the rotation is the target's.
    if (RotX && RotY && RotZ) transform.localRotation = target.rotation;
    if (Position)
    {
      PosX = true;
      PosY = true;
      PosZ = true;
    }
    if (!PosX || !PosY || !PosZ) Position = false;
    // The position values are taken from the target's local position but are written into this
    // object's world position.
    if (PosX)
    {
      var _value_ = target.localPosition.x;
      var _pos_ = transform.position;
      _pos_.x = _value_;
      transform.position = _pos_;
    }
    if (PosY)
    {
      var _value_ = target.localPosition.y;
      var _pos_ = transform.position;
      _pos_.y = _value_;
      transform.position = _pos_;
    }
    if (PosZ)
    {
      var _value_ = target.localPosition.z;
      var _pos_ = transform.position;
      _pos_.z = _value_;
      transform.position = _pos_;
    }
  }

  public virtual void Main()
  {
  }
}
