/*
 * Declares the game's supported languages and costume sets as enums.
 */
using UnityEngine;

public enum Lingua
{
    Pt,
    En,
    Es
}

public enum Roupa
{
    Normal,
    Halloween
}
