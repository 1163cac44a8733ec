// Stand-in for UnityScript's runtime library (UnityScript.Lang), which no registry serves: only
// the members that the converted UnityScript in src/ calls.
namespace UnityScript.Lang
{
  // UnityScript's dynamic Array, made from an array literal and read by index.
  public class Array
  {
    readonly object[] items;

    Array(object[] items)
    {
      this.items = items;
    }

    public static implicit operator Array(object[] items) => new Array(items);

    public object this[int index] => items[index];
  }

  public static class Extensions
  {
    // UnityScript's array.length.
    public static int get_length(System.Array array) => array.Length;
  }
}
