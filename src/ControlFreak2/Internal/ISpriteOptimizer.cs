/*
 * Collects sprites through AddSprite and returns an optimized replacement for a given original
 * sprite.
 */
using UnityEngine;

namespace ControlFreak2.Internal
{
	public interface ISpriteOptimizer
	{
		Sprite GetOptimizedSprite(Sprite oldSprite);
		void AddSprite(Sprite sprite);
	}
}
