/*
 * Declares the stage identifiers and a contract for enemies that can be exploded.
 */
using UnityEngine;

public enum FaseId
{
    Deserto,
    BaseAlien,
    Halloween,
    Infinita
}

public interface IInimigoExplosivel
{
    void Explodir();
}
