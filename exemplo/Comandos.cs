// Exemplo: os comandos de texto que tocam o jogo (um lugar só, usado pelo programa e pelos testes).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Exemplo
{
    public static class Comandos
    {
        // Prepara o motor com as cenas e prefabs do exemplo e abre a primeira cena.
        public static bool Iniciar(string cena, string arquivoPrefs, Action preparar = null)
        {
            // The engine is reset with the prefs file first. preparar then runs before prefabs and
            // scenes are registered, and the scene is only checked once all builders exist. An
            // unknown scene returns false without starting.
            EngineHost.Reset(arquivoPrefs);
            preparar?.Invoke();
            Prefabs.Registrar();
            CenaFase.Registrar();
            CenaMenu.Registrar();
            CenaMapa.Registrar();
            if (!EngineHost.HasSceneBuilder(cena)) return false;
            EngineHost.Start(cena);
            // One Step after Start lets the first frame run before any command is executed.
            EngineHost.Step();
            return true;
        }

        // Executa uma linha e devolve o que ela imprime.
        public static string Executar(string linha)
        {
            // This overload gathers the output of a single line into a string.
            var saida = new StringWriter();
            Executar(linha, saida);
            return saida.ToString();
        }

        public static void Executar(string linha, TextWriter saida)
        {
            linha = linha.Trim();
            // After trimming, empty lines and lines starting with # do nothing.
            if (linha.Length == 0 || linha.StartsWith("#")) return;
            string[] partes = linha.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // resto is everything after the first space, trimmed, so "digitar X meu nome" keeps
            // the space inside "meu nome".
            string resto = partes.Length > 1 ? linha.Substring(linha.IndexOf(' ') + 1).Trim() : "";
            // These parse and index errors become one "! argumento errado" line. Any other
            // exception propagates to the caller.
            try { Executar(partes, resto, saida); }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is OverflowException)
            {
                saida.WriteLine("! argumento errado em " + partes[0] + ": " + resto);
            }
        }

        static void Executar(string[] partes, string resto, TextWriter saida)
        {
            switch (partes[0])
            {
                case "clicar": Clicar(resto, saida); break;
                // The key is held for exactly one Quadro, which is two steps if the scene changed,
                // and then released.
                case "tecla":
                    KeyCode tecla = Tecla(resto);
                    EngineHost.PressKey(tecla);
                    Quadro();
                    EngineHost.ReleaseKey(tecla);
                    break;
                // segurar and soltar split the same press and release across separate commands.
                case "segurar": EngineHost.HoldKey(Tecla(resto)); break;
                case "soltar": EngineHost.ReleaseKey(Tecla(resto)); break;
                case "apertar":
                case "largar":
                    Selectable s = Achar<Selectable>(resto, saida);
                    // Both apertar and largar refuse a selectable that Desligado rejects and leave
                    // it untouched.
                    if (s == null || Desligado(s, resto, saida)) break;
                    if (partes[0] == "apertar") s.OnPointerDown(null); else s.OnPointerUp(null);
                    break;
                case "dedo":
                    // "dedo x y" puts the pointer down at x, y, while a bare "dedo" lifts it where
                    // it is. "dedo 100" reads partes[2] and ends as a wrong-argument message.
                    if (partes.Length > 1) EngineHost.SetMouse(new Vector2(Numero(partes[1]), Numero(partes[2])), true);
                    else EngineHost.SetMouse(Input.mousePosition, false);
                    break;
                case "digitar":
                    int espaco = resto.IndexOf(' ');
                    InputField campo = Achar<InputField>(espaco < 0 ? resto : resto.Substring(0, espaco), saida);
                    if (campo == null) break;
                    // With no text after the path, the field is set to empty. The end-edit event
                    // is invoked by hand because setting text does not raise it.
                    campo.text = espaco < 0 ? "" : resto.Substring(espaco + 1);
                    campo.onEndEdit.Invoke(campo.text);
                    Quadro();
                    break;
                case "esperar": EngineHost.Run(Numero(resto)); break;
                // Each axis must be in [-1, 1]. Out of range, Eixo throws
                // ArgumentOutOfRangeException, which is an ArgumentException, so it is reported as
                // a wrong argument.
                case "alavanca": EngineHost.SetStick(Eixo(partes[1]), Eixo(partes[2])); break;
                case "janela": EngineHost.SetScreen((int)Numero(partes[1]), (int)Numero(partes[2])); break;
                case "semente": UnityEngine.Random.InitState((int)Numero(resto)); break;
                case "fundo":
                    // One step runs with the application paused, then it resumes.
                    EngineHost.SendApplicationPause(true);
                    EngineHost.Step();
                    EngineHost.SendApplicationPause(false);
                    break;
                case "tela": saida.Write(Tela()); break;
                default: saida.WriteLine("! comando desconhecido: " + partes[0]); break;
            }
        }

        /// <summary>
        /// Invariant culture makes "0.5" parse the same in any locale. "0,5" throws
        /// FormatException.
        /// </summary>
        static float Numero(string texto) { return float.Parse(texto, CultureInfo.InvariantCulture); }
        /// <summary>
        /// Key names are case-insensitive, so "space" and "Space" both work. An unknown name throws
        /// ArgumentException.
        /// </summary>
        static KeyCode Tecla(string nome) { return Enum.Parse<KeyCode>(nome, true); }
        static float Eixo(string texto)
        {
            float v = Numero(texto);
            return v >= -1f && v <= 1f ? v : throw new ArgumentOutOfRangeException(nameof(texto));
        }

        static T Achar<T>(string caminho, TextWriter saida) where T : Component
        {
            GameObject g = EngineHost.Find(caminho);
            // A missing object and a missing component both print the same message and return
            // null.
            T c = g != null ? g.GetComponent<T>() : null;
            if (c == null) saida.WriteLine("! não achei " + typeof(T).Name + " em " + caminho);
            return c;
        }

        // Um toque: o dedo desce no botão por um quadro, sobe, e o botão chama seus ouvintes.
        static void Clicar(string caminho, TextWriter saida)
        {
            Button b = Achar<Button>(caminho, saida);
            if (b == null || Desligado(b, caminho, saida)) return;
            // The pointer is placed at the button's world position for the whole press.
            Vector3 p = b.transform.position;
            EngineHost.SetMouse(p, true);
            b.OnPointerDown(null);
            EngineHost.Step();
            EngineHost.SetMouse(p, false);
            b.OnPointerUp(null);
            // onClick is invoked directly after the up event, so the listeners run even though the
            // pointer events receive null data.
            b.onClick.Invoke();
            Quadro();
        }

        static bool Desligado(Selectable b, string caminho, TextWriter saida)
        {
            // A selectable is refused when it is inactive or disabled, not interactable, or under
            // a fully transparent group.
            if (b.isActiveAndEnabled && b.IsInteractable() && !Escondido(b.transform)) return false;
            saida.WriteLine("! botão desligado: " + caminho);
            return true;
        }

        // Um quadro; se ele trocou de cena, mais um, para a cena nova começar (Start) antes de ser vista.
        static void Quadro()
        {
            var antes = EngineHost.ActiveScene;
            EngineHost.Step();
            // Only a change of active scene adds the second step.
            if (!EngineHost.ActiveScene.Equals(antes)) EngineHost.Step();
        }

        // Sob um CanvasGroup transparente nada se vê.
        static bool Escondido(Transform t)
        {
            // The walk goes up through every parent. Any enabled group with alpha 0 or less along
            // the chain hides the object.
            for (; t != null; t = t.parent)
                if (t.GetComponents<CanvasGroup>().Any(g => g.enabled && g.alpha <= 0f)) return true;
            return false;
        }

        // O nome da cena e o que uma pessoa veria e ouviria: textos, imagens, botões desligados e grupos
        // meio transparentes; a câmera e os objetos do mundo; os sons tocando.
        public static string Tela()
        {
            // UI lines are written first. World and sound lines go into their own builders and are
            // appended after the camera line.
            var sb = new StringBuilder();
            var mundo = new StringBuilder();
            var sons = new StringBuilder();
            sb.Append("== ").Append(EngineHost.ActiveScene.name).Append('\n');
            foreach (GameObject g in EngineHost.Hierarchy())
            {
                // Inactive objects contribute nothing, not even sounds.
                if (!g.activeInHierarchy) continue;
                string caminho = EngineHost.PathOf(g);
                foreach (AudioSource fonte in g.GetComponents<AudioSource>())
                    if (fonte.enabled && fonte.isPlaying)
                        sons.Append(caminho).Append(": tocando ").Append(fonte.clip != null ? fonte.clip.name : "nada").Append(fonte.mute ? " (mudo)\n" : "\n");
                SpriteRenderer figura = g.GetComponent<SpriteRenderer>();
                // A world object is listed when it has an enabled sprite or an enabled 2D collider
                // and no Canvas above it.
                bool visto = (figura != null && figura.enabled) || g.GetComponents<Collider2D>().Any(c => c.enabled);
                if (visto && g.GetComponentInParent<Canvas>() == null)
                {
                    mundo.Append(caminho).Append(": ").Append(Posicao(g.transform));
                    if (figura != null && figura.sprite != null) mundo.Append(" [").Append(figura.sprite.name).Append(']');
                    mundo.Append('\n');
                }
                // World and sound lines are collected before this check, so only the UI lines are
                // dropped for hidden objects.
                if (Escondido(g.transform)) continue;
                Button botao = g.GetComponent<Button>();
                if (botao != null && (!botao.enabled || !botao.IsInteractable())) sb.Append(caminho).Append(": (desligado)\n");
                foreach (CanvasGroup grupo in g.GetComponents<CanvasGroup>())
                    if (grupo.enabled && grupo.alpha < 1f) sb.Append(caminho).Append(": alfa ").Append(grupo.alpha.ToString("0.00", CultureInfo.InvariantCulture)).Append('\n');
                foreach (Text t in g.GetComponents<Text>())
                    if (t.enabled) sb.Append(caminho).Append(": ").Append(t.text.Replace("\n", "\\n")).Append('\n');
                foreach (Image i in g.GetComponents<Image>())
                {
                    // A plain white, fully filled image with no sprite is skipped, since it
                    // carries nothing to report.
                    if (!i.enabled || (i.sprite == null && i.color == Color.white && i.fillAmount >= 1f)) continue;
                    sb.Append(caminho).Append(": [").Append(i.sprite != null ? i.sprite.name : "sem figura").Append(']');
                    if (i.color != Color.white) sb.Append(' ').Append(Cor(i.color));
                    if (i.fillAmount < 1f) sb.Append(" preenchido ").Append(i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                    sb.Append('\n');
                }
            }
            // Depois da interface: a câmera, o mundo e os sons.
            Camera camera = Camera.main;
            if (camera != null)
            {
                sb.Append(EngineHost.PathOf(camera.gameObject)).Append(": câmera ").Append(Posicao(camera.transform));
                Rect r = camera.rect;
                // The camera rect is printed only when it differs from the full screen (0, 0, 1,
                // 1).
                if (r.x != 0f || r.y != 0f || r.width != 1f || r.height != 1f) sb.Append(" janela ").Append(r);
                sb.Append('\n');
            }
            return sb.Append(mundo).Append(sons).ToString();
        }

        static string Posicao(Transform t)
        {
            // One decimal: the road's top marker prints as (0.0, 13.3).
            return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0})", t.position.x, t.position.y);
        }

        static string Cor(Color c)
        {
            // Up to two decimals with trailing zeros dropped, so pure red prints as cor(1, 0, 0,
            // 1).
            return string.Format(CultureInfo.InvariantCulture, "cor({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", c.r, c.g, c.b, c.a);
        }
    }
}
