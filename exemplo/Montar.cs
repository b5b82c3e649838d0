// Exemplo: ajudantes que montam objetos, interface e clipes em código, no lugar das cenas e prefabs do motor.
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Exemplo
{
    public static class Montar
    {
        /// <summary>
        /// Every AudioMixerGroup that Fonte creates is attached to this one shared mixer instance.
        /// </summary>
        public static readonly AudioMixer Mixer = new AudioMixer();

        public static GameObject Objeto(string nome, Transform pai = null, float x = 0, float y = 0, string tag = null, bool ativo = true)
        {
            var g = new GameObject(nome);
            // The parent is set before the position, and with worldPositionStays false, so x and y
            // below are offsets from the parent and not world coordinates.
            if (pai != null) g.transform.SetParent(pai, false);
            g.transform.localPosition = new Vector3(x, y, 0);
            if (tag != null) g.tag = tag;
            // Deactivation comes last, so the name, parent, position and tag are all in place even
            // on objects built switched off.
            if (!ativo) g.SetActive(false);
            return g;
        }

        // Um corpo com caixa de colisão, como os objetos do jogo.
        public static Rigidbody2D Corpo(GameObject g, float largura, float altura, bool gatilho = true)
        {
            Caixa(g, largura, altura, gatilho);
            // The collider goes on through Caixa, which makes it a trigger unless told otherwise;
            // only the Rigidbody2D is returned, so callers that need the collider call Caixa
            // themselves.
            return g.AddComponent<Rigidbody2D>();
        }

        public static BoxCollider2D Caixa(GameObject g, float largura, float altura, bool gatilho = true)
        {
            var c = g.AddComponent<BoxCollider2D>();
            c.size = new Vector2(largura, altura);
            c.isTrigger = gatilho;
            return c;
        }

        public static AnimationClip Clipe(string nome, float duracao, bool repete, params (float tempo, string funcao)[] eventos)
        {
            // Each (tempo, funcao) pair becomes one AnimationEvent, so a clip fires the named
            // function at that second of playback. For example, (2f, "Desativar") on a 2-second
            // clip fires at its end.
            return new AnimationClip(nome, duracao, repete, eventos.Select(e => new AnimationEvent(e.tempo, e.funcao)).ToArray());
        }

        // O primeiro clipe marcado como padrão toca ao ligar o objeto.
        public static Animator Animador(GameObject g, AnimationClip padrao, params AnimationClip[] outros)
        {
            var a = g.AddComponent<Animator>();
            // A null padrao leaves the Animator with no default clip, so nothing plays on enable.
            // The clips in outros are then added without the default flag and must be played by
            // other code.
            if (padrao != null) a.AddClip(padrao, true);
            foreach (AnimationClip c in outros) a.AddClip(c);
            return a;
        }

        public static AudioSource Fonte(GameObject g, string som, string grupo = null, float duracao = 1f)
        {
            var f = g.AddComponent<AudioSource>();
            f.clip = new AudioClip(som, duracao);
            // With no grupo the source keeps its default output; otherwise a new group with that
            // name is made on the shared Mixer for each call.
            if (grupo != null) f.outputAudioMixerGroup = new AudioMixerGroup(grupo, Mixer);
            return f;
        }

        public static Sprite Figura(string nome, float largura = 100, float altura = 100) { return new Sprite(nome, largura, altura); }

        // ---------- interface (em pixels da tela: o canvas não tem câmera) ----------

        public static GameObject Painel(string nome, Transform pai, float x, float y, float largura, float altura, bool ativo = true)
        {
            // The RectTransform is requested at construction so the cast below always succeeds.
            var g = new GameObject(nome, typeof(RectTransform));
            if (pai != null) g.transform.SetParent(pai, false);
            var r = (RectTransform)g.transform;
            r.anchoredPosition = new Vector2(x, y);
            r.sizeDelta = new Vector2(largura, altura);
            if (!ativo) g.SetActive(false);
            return g;
        }

        public static GameObject Canvas(string nome = "Canvas")
        {
            // The position is half the size on each axis (540 = 1080 / 2, 960 = 1920 / 2), so if
            // it marks the centre, the root panel spans 0 to 1080 by 0 to 1920 in screen pixels.
            GameObject g = Painel(nome, null, 540, 960, 1080, 1920);
            g.AddComponent<Canvas>();
            return g;
        }

        public static Text Texto(string nome, Transform pai, string texto, float x = 0, float y = 0, float largura = 400, float altura = 60)
        {
            var t = Painel(nome, pai, x, y, largura, altura).AddComponent<Text>();
            t.text = texto;
            // Labels never take raycasts, so a label laid over a button leaves the tap to the
            // button's background.
            t.raycastTarget = false;
            return t;
        }

        public static Image Imagem(string nome, Transform pai, string figura, float x = 0, float y = 0, float largura = 100, float altura = 100, bool alvo = false)
        {
            var i = Painel(nome, pai, x, y, largura, altura).AddComponent<Image>();
            // The sprite is given the same size as the Image; a null figura leaves the Image
            // without a sprite.
            if (figura != null) i.sprite = Figura(figura, largura, altura);
            i.raycastTarget = alvo;
            return i;
        }

        public static CanvasGroup Grupo(GameObject g)
        {
            return g.AddComponent<CanvasGroup>();
        }

        // Um botão com fundo que recebe o toque e, se tiver, um rótulo.
        public static T Botao<T>(string nome, Transform pai, float x, float y, UnityAction acao, string rotulo = null, float largura = 240, float altura = 90) where T : Button
        {
            GameObject g = Painel(nome, pai, x, y, largura, altura);
            var fundo = g.AddComponent<Image>();
            // The background Image is added first so it can become the targetGraphic, the graphic
            // the button drives on its state changes.
            var b = g.AddComponent<T>();
            b.targetGraphic = fundo;
            if (acao != null) b.onClick.AddListener(acao);
            // The label is a child named "Texto", centred at 0,0 and as large as the button
            // itself.
            if (rotulo != null) Texto("Texto", g.transform, rotulo, 0, 0, largura, altura);
            return b;
        }

        // Os saldos das sete chaves e das estrelas, que Texto_Placar reescreve.
        public static Texto_Placar Placar(GameObject painel, float y)
        {
            var placar = painel.AddComponent<Texto_Placar>();
            // Slots are 120 px apart and centred on x = 0: index 0 sits at -420, index 7 at -420 +
            // 840 = 420, and each 100 px wide text leaves a 20 px gap.
            GameObject Moeda(string nome, int i) => Texto(nome, painel.transform, "0", -420 + 120 * i, y, 100, 50).gameObject;
            // The seven key slots follow the pilot order used for key colours (0 BlackBeard to 6
            // Luana); the star slot is index 7.
            placar.moeda_blackbeard = Moeda("Moeda_BlackBeard", 0);
            placar.moeda_flower = Moeda("Moeda_Flower", 1);
            placar.moeda_joy = Moeda("Moeda_Joy", 2);
            placar.moeda_akemi = Moeda("Moeda_Akemi", 3);
            placar.moeda_luke = Moeda("Moeda_Luke", 4);
            placar.moeda_caua = Moeda("Moeda_Caua", 5);
            placar.moeda_luana = Moeda("Moeda_Luana", 6);
            placar.moeda_estrela = Moeda("Moeda_Estrela", 7);
            return placar;
        }

        // O EventSystem da cena, com a navegação por teclas e controle.
        public static void Eventos()
        {
            GameObject eventos = Objeto("EventSystem");
            // The fully qualified name keeps this EventSystem type apart from the Eventos method.
            eventos.AddComponent<UnityEngine.EventSystems.EventSystem>();
            eventos.AddComponent<NavegacaoUI>();
        }

        public static Button Botao(string nome, Transform pai, float x, float y, UnityAction acao, string rotulo = null, float largura = 240, float altura = 90)
        {
            // Delegates to the generic overload with the plain Button type.
            return Botao<Button>(nome, pai, x, y, acao, rotulo, largura, altura);
        }
    }
}
