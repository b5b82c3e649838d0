/*
 * Declares a contract for enemies that can be exploded.
 */
using UnityEngine;

public interface IInimigoExplosivel
{
    void Explodir();
}
