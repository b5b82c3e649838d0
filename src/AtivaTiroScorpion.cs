/*
 * Turns on the scorpion's central and right shot objects, which already exist in the scene;
 * Desativa swaps the weapon for its destroyed version.
 */
using UnityEngine;

// Tiros do scorpion
public class AtivaTiroScorpion : MonoBehaviour
{
    // tiro central do scorpion
    public GameObject TiroScorpionC;

    // tiro direita do scorpion
    public GameObject TiroScorpionD;

    // Boss Destruido
    public GameObject Destruido;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    // ativa tiro central
    public void AtivaTiroC()
    {
        // Activates the existing shot object; nothing new is created.
        TiroScorpionC.SetActive(true);
    }

    // ativa tiro direito
    public void AtivaTiroD()
    {
        TiroScorpionD.SetActive(true);
    }

    public void Desativa()
    {
        Destruido.SetActive(true);
        gameObject.SetActive(false);
    }
}
