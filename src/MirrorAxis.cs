// The axis that MirrorRotation mirrors.
public enum MirrorAxis
{
  X,
  Y,
  Z
}
