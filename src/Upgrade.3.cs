/*
 * Declares the game's costume sets as an enum (the languages are in Idioma_v2.cs).
 */
using UnityEngine;

public enum Roupa
{
    Normal,
    Halloween
}
