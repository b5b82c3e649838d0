/*
 * Raises the stage level as travelled distance passes each threshold in Distancias, and spawns the
 * boss on reaching NivelChefe.
 */
using UnityEngine;

public abstract class FaseComChefe : ControladorFase
{
    protected abstract float[] Distancias { get; }
    protected abstract string PrefabChefe { get; }

    protected virtual void AoEntrarNivel(int novoNivel) { }

    protected override void AtualizarNivel()
    {
        // Distancias is read at nivel - 1, so it needs at least NivelChefe - 1 entries. nivel
        // rises by at most one per check, so the boss is created only once.
        if (nivel < NivelChefe && jogo.Distancia() > Distancias[nivel - 1])
        {
            nivel++;

            AoEntrarNivel(nivel);

            if (nivel == NivelChefe)
            {
                AnunciarChefe();
                fabrica.CriaChefe(PrefabChefe, false, 1f, 0f);
            }
        }
    }

    public override void ChefeDerrotado(Chefe chefe)
    {
        // Setting Invencivel also stops the base class from updating vigia.
        jogo.Invencivel = true;
    }

    public override void ChefeMorreu(Chefe chefe)
    {
        jogo.Venceu_Fase(TempoChefe);
    }
}
