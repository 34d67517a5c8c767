/*
 * oneclass logs a fixed marker, and mynamespaceB has a class with the same name.
 */
using UnityEngine;

namespace mynamespaceA
{
	class firstclass
	{
		public void oneclass()
		{
			Debug.Log("----1111111");
		}
	}
}
