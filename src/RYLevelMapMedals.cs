/*
 * Holds the medal Image references for one level node.
 */
using UnityEngine;
using UnityEngine.UI;

public class RYLevelMapMedals : MonoBehaviour {

	public	Image 	[]	m_medals;
}
