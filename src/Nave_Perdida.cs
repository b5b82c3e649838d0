/*
 * Stray bike pickup. Movimento reads its tipo_nave when a bike touches it.
 */
using UnityEngine;

public class Nave_Perdida : MonoBehaviour {
    // Tipo da moto que quem pegar recebe.
    public int tipo_nave = -1;

    void Start() {
    }

    void Update() {
    }
}
