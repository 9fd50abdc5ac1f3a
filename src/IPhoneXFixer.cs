/*
 * Exposes a RectTransform and a float to the inspector; Start does no work.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
	public class IPhoneXFixer : MonoBehaviour
	{

		public RectTransform RT;
		public float Delta;

		public void Start()
		{
		}
	}
}
