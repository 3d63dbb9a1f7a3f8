/*
 * Holds an AndroidJavaObject handle that AJO reads and replaces with no checks.
 */
using UnityEngine;

namespace BravoMex.AndroidGoodies
{
	public class AndroidJavaWrapper
	{
		private AndroidJavaObject _javaObject;

		public AndroidJavaObject AJO
		{
			get
			{
				return _javaObject;
			}
			set
			{
				_javaObject = value;
			}
		}
	}
}
