/*
 * Hides its own object when DeativaArma is called, turning a shot off.
 */
using UnityEngine;

public class DesativaTiro : MonoBehaviour
{
    // Desativa Arma
    public void DeativaArma()
    {
        gameObject.SetActive(false);
    }
}
