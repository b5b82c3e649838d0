// Exemplo: a cena SelecaoFases (o mapa das paradas, o cartão da fase e o painel do ranking).
using UnityEngine;
using UnityEngine.UI;
using static Exemplo.Montar;

namespace Exemplo
{
    public static class CenaMapa
    {
        public static void Registrar()
        {
            // Montar is registered under the map scene's name from Fases.
            EngineHost.RegisterScene(Fases.CenaMapa, Montar);
        }

        // Lista do ranking: cinco linhas já postas e a linha de situação.
        public static ListaRanking Lista(Transform pai, float y)
        {
            // There are five rows, each 46 high, at y 110 - 50i: 110, 60, 10, -40 and -90. The
            // status line sits below them at y -150.
            GameObject g = Painel("Lista", pai, 0, y, 800, 330);
            var lista = g.AddComponent<ListaRanking>();
            lista.linhas = new LinhaRanking[5];
            for (int i = 0; i < 5; i++)
            {
                GameObject l = Painel("Linha" + (i + 1), g.transform, 0, 110 - 50 * i, 800, 46);
                var linha = l.AddComponent<LinhaRanking>();
                linha.fundo = l.AddComponent<Image>();
                // The row background does not receive raycasts, so it cannot catch clicks meant
                // for buttons behind the list.
                linha.fundo.raycastTarget = false;
                linha.posicao = Texto("Posicao", l.transform, "", -320, 0, 120, 46);
                linha.apelido = Texto("Apelido", l.transform, "", -20, 0, 400, 46);
                linha.pontos = Texto("Pontos", l.transform, "", 300, 0, 200, 46);
                lista.linhas[i] = linha;
                // Every row starts inactive, so a list with no entries shows only its situacao
                // line.
                l.SetActive(false);
            }
            lista.situacao = Texto("Situacao", g.transform, "", 0, -150, 800, 40);
            return lista;
        }

        static void Montar()
        {
            GameObject camera = Objeto("Main Camera", null, 0, 0, "MainCamera");
            camera.AddComponent<Camera>();
            camera.AddComponent<AjusteTela>();
            // The tap sound source is created but kept in no field.
            Fonte(Objeto("Sons"), "toque", "Efeitos", 0.2f);

            Transform ui = Canvas().transform;
            GameObject mapaObjeto = Painel("Mapa", ui, 0, 0, 1080, 1920);
            var mapa = mapaObjeto.AddComponent<MapaFases>();
            Texto("Titulo", mapaObjeto.transform, "ESCOLHA A PARADA", 0, 880, 900, 80);

            // A rolagem: a janela mostra parte do conteúdo, que é mais alto que a tela.
            GameObject janela = Painel("Rolagem", mapaObjeto.transform, 0, 0, 1080, 1500);
            // The window is its own viewport. With a 1500 tall window and 2400 tall content, the
            // content can scroll through 900 units.
            mapa.rolagem = janela.AddComponent<ScrollRect>();
            mapa.rolagem.viewport = (RectTransform)janela.transform;
            GameObject conteudo = Painel("Conteudo", janela.transform, 0, 0, 1080, 2400);
            mapa.conteudo = (RectTransform)conteudo.transform;
            mapa.rolagem.content = mapa.conteudo;

            // Both arrays are indexed by i, and stop i gets the FaseId cast from i. The stops
            // alternate left and right while climbing from y -500 to y 700.
            string[] chefes = { "chefe_tank", "chefe_escorpiao", "chefe_abobora", "chefe_minichefes" };
            float[,] lugares = { { -250, -500 }, { 250, -100 }, { -300, 300 }, { 200, 700 } };
            mapa.paradas = new ParadaFase[4];
            for (int i = 0; i < 4; i++)
            {
                FaseId id = (FaseId)i;
                // The button is made with no action and no label. Its click is wired to
                // parada.Clicar once the component exists.
                Button b = Botao("Parada_" + id, conteudo.transform, lugares[i, 0], lugares[i, 1], null, null, 300, 200);
                var parada = b.gameObject.AddComponent<ParadaFase>();
                parada.fase = id;
                parada.mapa = mapa;
                parada.imagemChefe = Figura(chefes[i]);
                parada.nome = Texto("Nome", b.transform, "", 0, 60, 300, 50);
                parada.recorde = Texto("Recorde", b.transform, "", 0, -60, 300, 40);
                parada.posicao = Texto("Posicao", b.transform, "", 0, -100, 300, 40);
                parada.chefe = Imagem("Chefe", b.transform, null, 0, 0, 120, 80);
                parada.cadeado = Imagem("Cadeado", b.transform, "cadeado", 100, 0, 60, 60).gameObject;
                parada.concluida = Imagem("Concluida", b.transform, "bandeira", -100, 0, 60, 60).gameObject;
                b.onClick.AddListener(parada.Clicar);
                mapa.paradas[i] = parada;
            }

            // The pilot marker is a child of the scrolling content, so it moves with the stops.
            // Its image does not receive raycasts, so it never blocks a click on a stop beneath
            // it.
            mapa.piloto = (RectTransform)Painel("Piloto", conteudo.transform, 0, 0, 120, 120).transform;
            mapa.imagemPiloto = mapa.piloto.gameObject.AddComponent<Image>();
            mapa.imagemPiloto.raycastTarget = false;
            // There are seven normal and seven Halloween bike sprites, named after Prefabs.Pilotos
            // in the same order.
            mapa.motos = new Sprite[7];
            mapa.motosHalloween = new Sprite[7];
            for (int i = 0; i < 7; i++)
            {
                mapa.motos[i] = Figura("moto_" + Prefabs.Pilotos[i]);
                mapa.motosHalloween[i] = Figura("moto_H" + Prefabs.Pilotos[i]);
            }

            Botao("Voltar", mapaObjeto.transform, -400, -880, mapa.Voltar, "MENU", 200);

            // O cartão da fase escolhida.
            GameObject cartao = Painel("Cartao", ui, 0, 0, 1000, 1500);
            cartao.AddComponent<Image>().sprite = Figura("cartao");
            mapa.cartao = cartao;
            mapa.cartaoNome = Texto("Nome", cartao.transform, "", 0, 650, 900, 80);
            mapa.cartaoChefe = Texto("Chefe", cartao.transform, "", 0, 560, 900, 60);
            mapa.cartaoRecorde = Texto("Recorde", cartao.transform, "", 0, 480, 900, 60);
            mapa.cartaoImagem = Imagem("Imagem", cartao.transform, null, 0, 250, 400, 300);
            // The card holds its own ranking list, 150 below its center, separate from the one in
            // the ranking panel.
            mapa.cartaoRanking = Lista(cartao.transform, -150);
            mapa.botaoJogar = Botao("Jogar", cartao.transform, 0, -450, mapa.Jogar, "START", 400, 120);
            Botao("AbrirRanking", cartao.transform, -300, -620, mapa.AbrirRanking, "RANKING", 300);
            Botao("Fechar", cartao.transform, 300, -620, mapa.FecharCartao, "X", 120);

            // O painel do ranking, que começa escondido.
            GameObject painel = Painel("PainelRanking", ui, 0, 0, 1000, 1500);
            painel.AddComponent<Image>().sprite = Figura("painel");
            var p = painel.AddComponent<PainelRanking>();
            p.titulo = Texto("Titulo", painel.transform, "", 0, 600, 700, 80);
            p.textoPeriodo = Texto("Periodo", painel.transform, "", 0, 500, 700, 60);
            p.lista = Lista(painel.transform, 100);
            mapa.painelRanking = p;
            Botao("FaseAnterior", painel.transform, -420, 600, p.FaseAnterior, "<", 120);
            Botao("ProximaFase", painel.transform, 420, 600, p.ProximaFase, ">", 120);
            Botao("AlternarPeriodo", painel.transform, 0, -400, p.AlternarPeriodo, "GERAL", 400);
            Botao("Fechar", painel.transform, 0, -600, p.Fechar, "X", 120);
            painel.SetActive(false);

            Eventos();
        }
    }
}
