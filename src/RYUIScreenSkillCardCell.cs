/*
 * Declares an empty MonoBehaviour for a skill card cell.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RYUIScreenSkillCardCell : MonoBehaviour {
}
