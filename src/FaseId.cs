/*
 * Declares the stage identifiers (the contract for enemies that can be exploded is in
 * IInimigoExplosivel.cs).
 */
using UnityEngine;

public enum FaseId
{
    Deserto,
    BaseAlien,
    Halloween,
    Infinita
}
