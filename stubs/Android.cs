// A stand-in for Unity's Android bridge and the Android side behind it (ads, pay and channel): it
// prints each call with its arguments and answers nothing, so no ad shows and a pay request stays unpaid.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className) { }

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("Android " + methodName + "(" + string.Join(", ", args) + ")");
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			CallStatic(methodName, args);
			return default;
		}

		public T GetStatic<T>(string fieldName)
		{
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
