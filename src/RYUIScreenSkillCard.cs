/*
 * Declares an empty user-interface screen with only a parameterless constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using Almevia.UserInterface;

public class RYUIScreenSkillCard : RYUserInterface
{   
    public RYUIScreenSkillCard ()
    {
    }
}
