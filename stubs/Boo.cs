// Stand-in for the Boo runtime (Boo.Lang.dll) that the decompiled UnityScript files name; only
// RuntimeServices.EqualityOperator is called.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Equality of two boxed values: two nulls are equal, a null and a value are not.</summary>
		public static bool EqualityOperator(object a, object b)
		{
			if (a == null || b == null) return a == null && b == null;
			return a.Equals(b);
		}
	}
}
