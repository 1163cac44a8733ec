// Stand-in for the Boo runtime (Boo.Lang), which no registry serves: only the members that the
// converted UnityScript in src/ calls.
using System.Collections;

namespace Boo.Lang
{
  // UnityScript's hash literal: a Hashtable.
  public class Hash : Hashtable
  {
  }
}

namespace Boo.Lang.Runtime
{
  public static class RuntimeServices
  {
    // UnityScript's + on text: joins the values' text.
    public static string op_Addition(string lhs, string rhs) => lhs + rhs;
    public static string op_Addition(string lhs, object rhs) => lhs + rhs;
    public static string op_Addition(object lhs, string rhs) => lhs + rhs;

    // A boxed int or float as a float.
    public static float UnboxSingle(object value) => Convert.ToSingle(value);

    public static bool EqualityOperator(object lhs, object rhs) => Equals(lhs, rhs);
  }
}
