/*
 * Shows a tank part's explosion. Desativa hides it so it can be shown again, unless ExplosaoFinal
 * marked it, in which case Desativa finishes the tank instead.
 */
using UnityEngine;

// Explosão de um componente do boss; a última finaliza o tanque
public class Explosao : MonoBehaviour
{

    // Boss Destruido
    public bool ultima_explosao;
    Bosstank bt;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ExplosaoFinal(Bosstank bosst)
    {
        // bt is set only here, so Desativa reaches FinalizaTank only after this call.
        bt = bosst;
        ultima_explosao = true;
    }

    public void Desativa()
    {
        if (!ultima_explosao)
        {
            gameObject.SetActive(false);
        }
        else
        {
            bt.FinalizaTank();
        }
    }
}
