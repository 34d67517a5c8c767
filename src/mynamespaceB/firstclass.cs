/*
 * Same shape as mynamespaceA.firstclass, told apart only by namespace and log text.
 */
using UnityEngine;

namespace mynamespaceB
{
	class firstclass
	{
		public void oneclass()
		{
			Debug.Log("----22222222222");
		}
	}
}
