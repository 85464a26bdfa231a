/*
 * Water quality levels, whose explicit values rank Low below Medium below High.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityStandardAssets.Water
{
	public enum WaterQuality
	{
		High = 2,
		Medium = 1,
		Low = 0,
	}
}
