/*
 * Declares the game's costume sets as an enum (the languages are in Idioma.cs).
 */
using UnityEngine;

public enum Roupa
{
    Normal,
    Halloween
}
