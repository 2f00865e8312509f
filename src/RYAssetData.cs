using Almevia;

/// <summary>
/// One downloadable asset bundle: which bundle, its type, its URL and its download size.
/// </summary>
public class RYAssetData
{
	AlmeviaAssetBundle m_bundleId;
	AlmeviaAssetBundleType m_bundleType;
	string m_bundleUrl;
	float m_bundleSize;

	public RYAssetData(AlmeviaAssetBundle bundleId, AlmeviaAssetBundleType bundleType, string bundleUrl, float bundleSize)
	{
		m_bundleId = bundleId;
		m_bundleType = bundleType;
		m_bundleUrl = bundleUrl;
		m_bundleSize = bundleSize;
	}

	public AlmeviaAssetBundle BUNDLE_ID { get { return m_bundleId; } }
	public AlmeviaAssetBundleType BUNDLE_TYPE { get { return m_bundleType; } }
	public string BUNDLE_URL { get { return m_bundleUrl; } }
	public float BUNDLE_SIZE { get { return m_bundleSize; } }
}
