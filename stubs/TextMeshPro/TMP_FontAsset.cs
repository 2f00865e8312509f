// Stand-in for TextMeshPro's font asset and material manager (namespace TMPro).
using UnityEngine;

namespace TMPro
{
	public class TMP_FontAsset : ScriptableObject { }

	public static class TMP_MaterialManager
	{
		// Copies a preset's properties onto a font material, keeping the material's own atlas texture.
		public static void CopyMaterialPresetProperties(Material source, Material destination)
		{
			if (source == null || destination == null) return;
			Texture atlas = destination.mainTexture;
			destination.CopyPropertiesFromMaterial(source);
			destination.mainTexture = atlas;
		}
	}
}
