// Terceiro mundo.
// Os inimigos são os do mundo alienígena, com tema de Halloween.
public class FaseHalloween : FaseComChefe
{
    private static readonly float[] distancias = { 0.01f, 0.1f, 0.6f, 1.3f, 1.6f, 2f, 2.3f };

    public override FaseId Id => FaseId.Halloween;
    protected override float[] Distancias => distancias;

    protected override string PrefabChefe => FabricaInimigos.ChefeAbobora;

    protected override void CriarOnda()
    {
        // Reuses the alien table with the flag set, so runners become Caveira and shooters become
        // Abobora, fought before the pumpkin boss.
        FaseBaseAlien.Onda(fabrica, nivel, true);
    }
}
