/*
 * Hides its own object on Desativa, so the explosion can be shown again later.
 */
using UnityEngine;

public class ExplosaoScorpion : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    // Desativa Boss
    public void Desativa()
    {
        gameObject.SetActive(false);
    }
}
