/// <summary>
/// The reference font materials RYLocalizationManager loads (GetFontMatRefPath) and copies onto each language's text materials.
/// </summary>
public enum TMP_RefMatType
{
    eTitle,
    eBlackBorder,
    eTextEffect
}
