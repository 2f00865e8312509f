using UnityEngine;

/// <summary>
/// One streamed asset bundle kept by RYAssetBundleManager, with the bundle type it was loaded for.
/// </summary>
public class StreamAssetData
{
	private AlmeviaAssetBundleType m_type;
	private AssetBundle m_bundle;

	public StreamAssetData(AlmeviaAssetBundleType inType, AssetBundle inBundle)
	{
		m_type = inType;
		m_bundle = inBundle;
	}

	public AlmeviaAssetBundleType Type
	{
		get { return m_type; }
	}

	public AssetBundle Bundle
	{
		get { return m_bundle; }
	}

	/// <summary>
	/// Unloads the bundle and forgets it, so the next load of this type purges the entry.
	/// </summary>
	public void CleanBundle()
	{
		if (m_bundle != null)
		{
			m_bundle.Unload(false);
			m_bundle = null;
		}
	}
}
