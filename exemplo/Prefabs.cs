// Exemplo: os prefabs que os scripts carregam de Resources, montados em código com o que eles procuram e chamam.
using System;
using UnityEngine;
using static Exemplo.Montar;

namespace Exemplo
{
    /// <summary>
    /// Registers, with EngineHost, a factory for each Resources path that the game scripts load,
    /// and builds the object with the components, children, tags and field links those scripts
    /// expect.
    /// </summary>
    public static class Prefabs
    {
        // Na ordem dos tipos de moto (0 a 6).
        public static readonly string[] Pilotos = { "BlackBeard", "Flower", "Joy", "Akemi", "Luke", "Caua", "Luana" };
        /// <summary>
        /// These names are in the same order as Pilotos, so index i means the same moto type in the
        /// normal and Halloween sets.
        /// </summary>
        static readonly string[] pilotosHalloween = { "HBlackBeard", "HFlower", "HJoy", "Hakemi", "HLuke", "HCaua", "HLuana" };
        /// <summary>
        /// Key names in the same order as Pilotos; the index becomes the key's colour.
        /// </summary>
        static readonly string[] chaves = { "blackbeard", "flower", "joy", "akemi", "luke", "caua", "luana" };
        /// <summary>
        /// These feedback prefabs are bare named objects with no components.
        /// </summary>
        static readonly string[] faiscas = { "Faisca_roxa2", "Faisca_rosa2", "Faisca_amarela2", "Faisca_vermelho2", "Faisca_azul2", "Faisca_verde2", "Faisca_laranja2", "Faisca_explosao", "Colisao_inimigo" };

        public static void Registrar()
        {
            for (int i = 0; i < Pilotos.Length; i++)
            {
                // The closures must capture a copy, because the for variable is shared across
                // iterations; capturing i directly would leave every factory seeing 7 after the
                // loop and indexing past the arrays.
                int tipo = i;
                EngineHost.RegisterPrefab("Prefab/Motos/" + Pilotos[i], () => Moto(tipo, Pilotos[tipo]));
                // The Halloween moto uses the same tipo, and so the same weapon script, but a
                // different object name, which also changes its sound clip name.
                EngineHost.RegisterPrefab("Prefab/Haloween/" + pilotosHalloween[i], () => Moto(tipo, pilotosHalloween[tipo]));
                EngineHost.RegisterPrefab("Prefab/NovasMotos/" + Pilotos[i], () => MotoPerdida(tipo));
                EngineHost.RegisterPrefab("Prefab/MoedasMoto/chave_" + chaves[i], () => Chave(tipo));
            }
            Item("Escudo_Ativador", "Escudo_Ativador");
            Item("Arco_Ativador", "Arco_Ativador");
            Item("Bomba_Ativador", "Bomba_Ativador");
            // The magnet pickup is the one item whose tag differs from its name: it is tagged
            // "Ima".
            Item("Ima_Ativador", "Ima");
            // A foreach variable is fresh on each iteration, so each factory keeps its own name
            // without a copy.
            foreach (string f in faiscas) EngineHost.RegisterPrefab("Prefab/Feedback/" + f, () => Objeto(f));

            foreach (string t in new[] { "tiro_blackbeard", "tiro_flower", "tiro_joy", "tiro_akemi", "tiro_luck", "tiro_caua" })
                EngineHost.RegisterPrefab("Prefab/TiroMoto/" + t, () => Tiro(t));
            // Luana's shot is registered apart from the six above because it also needs the
            // explosive component.
            EngineHost.RegisterPrefab("Prefab/TiroMoto/tiro_luana", TiroLuana);
            // The explosion is an ordinary shot, but tagged "explosao_luana" instead of "Bala".
            EngineHost.RegisterPrefab("Prefab/TiroMoto/explosao_luana", () => Tiro("explosao_luana", "explosao_luana"));
            EngineHost.RegisterPrefab("Prefab/TiroMoto/Bomba", () =>
            {
                GameObject g = Objeto("Bomba", tag: "Bomba");
                // The bomb's trigger box is 12 by 30, much larger than the other shots'.
                Corpo(g, 12f, 30f);
                return g;
            });

            foreach (string t in new[] { "NovosInimigos/Robo_tirozaul", "NovosInimigos/aboboraTIro", "Boss/fase1/tirob", "Boss/fase1/tiroc",
                                         "Boss/fase1/tiro_mc", "Boss/fase1/tiro_mt", "Boss/fase2/tiroGarra", "Boss/Halloween/aboboraTiroBoss" })
                EngineHost.RegisterPrefab("Prefab/" + t, () => TiroInimigo(t));

            Inimigo("Inimigo/Inimigo_carro", typeof(Inimigo_carro), 1f, 1.6f);
            Inimigo("Inimigo/Inimigo_moto", typeof(Inimigo_moto), 0.7f, 1.3f);
            Inimigo("NovosInimigos/Tank_mini", typeof(Inimigo_tank), 1.4f, 1.6f);
            Inimigo("NovosInimigos/Drone_p", typeof(Inimigo_drone), 0.8f, 0.8f);
            Inimigo("NovosInimigos/Drone_e", typeof(Inimigo_drone_e), 0.8f, 0.8f);
            Inimigo("NovosInimigos/Drone_m", typeof(Inimigo_drone), 0.9f, 0.9f);
            Inimigo("NovosInimigos/Drone_g", typeof(Inimigo_drone), 1.1f, 1.1f);
            Inimigo("NovosInimigos/besouro_v1", typeof(Inimigo_besouro_v), 1f, 1.2f);
            Inimigo("NovosInimigos/besouro_c1", typeof(Inimigo_besouro_c1), 0.8f, 1f);
            Inimigo("NovosInimigos/besouro_c2", typeof(Inimigo_besouro_c2), 0.8f, 1f);
            // besouro_c3 and besouro_c4 reuse the Inimigo_besouro_c2 script, with c4 slightly
            // wider.
            Inimigo("NovosInimigos/besouro_c3", typeof(Inimigo_besouro_c2), 0.8f, 1f);
            Inimigo("NovosInimigos/besouro_c4", typeof(Inimigo_besouro_c2), 0.9f, 1f);
            Inimigo("NovosInimigos/besouro_t", typeof(Inimigo_besouro_t), 1f, 1f);
            Inimigo("NovosInimigos/CaveiraPata", typeof(Inimigo_Caveira), 0.8f, 1f);
            // Only these two enemies get a child shooter, of the type in the last argument.
            Inimigo("NovosInimigos/Robo", typeof(Inimigo_robo), 1f, 1.2f, typeof(Inimigo_robo_tiro));
            Inimigo("NovosInimigos/AboboraP", typeof(Inimigo_aboborap), 1f, 1f, typeof(Inimigo_abobora_tiro));

            EngineHost.RegisterPrefab("Prefab/Boss/fase1/bossTank", Tanque);
            EngineHost.RegisterPrefab("Prefab/Boss/fase2/escorpiao", Escorpiao);
            EngineHost.RegisterPrefab("Prefab/Boss/Halloween/BossAbobora", Abobora);
        }

        // ---------- motos ----------

        static GameObject Moto(int tipo, string nome)
        {
            // The moto's root carries the Player tag, a 0.8 by 1.2 trigger body and Movimento,
            // which receives the type index.
            GameObject moto = Objeto(nome, tag: "Player");
            Corpo(moto, 0.8f, 1.2f);
            var movimento = moto.AddComponent<Movimento>();
            movimento.tipo_nave = tipo;

            // Escudo e ímã: apagados até o item ser pego; o clipe em laço chama Desativar.
            GameObject escudo = Objeto("Escudo", moto.transform, tag: "Escudo");
            Caixa(escudo, 1.4f, 1.8f);
            escudo.AddComponent<Escudo_PowerUP>();
            // The 2-second clip loops with Desativar at its end, so the shield runs for one
            // 2-second cycle once enabled; the magnet below does the same over 3 seconds.
            Animador(escudo, Clipe("Escudo", 2f, true, (2f, "Desativar")));
            // Components and the Animator go on before deactivation so they exist when the pickup
            // later enables the child.
            escudo.SetActive(false);

            GameObject ima = Objeto("Ima", moto.transform, tag: "Ima_atrai");
            Caixa(ima, 5f, 5f);
            ima.AddComponent<Ima>();
            Animador(ima, Clipe("Ima", 3f, true, (3f, "Desativar")));
            ima.SetActive(false);

            GameObject arma = Objeto("Arma", moto.transform, 0, 0.3f);
            // The weapon has no default clip: "Ataque" plays only when triggered, and it calls
            // Atirar 0.05 s into its 0.2 s length.
            Animator animador = Animador(arma, null, Clipe("Ataque", 0.2f, false, (0.05f, "Atirar")));
            GameObject saida = Objeto("LocalSaida", arma.transform, 0, 0.6f);
            // Types 0 to 5 pick their own shot script; 6, and any other value, falls to Luana's.
            switch (tipo)
            {
                case 0: arma.AddComponent<Tiro_BlackBeard>().LocalSaida = saida; break;
                case 1: arma.AddComponent<Tiro_Flower>().LocalSaida = saida; break;
                case 2:
                    var joy = arma.AddComponent<Tiro_Joy>();
                    joy.LocalSaida1 = saida;
                    joy.LocalSaida2 = Objeto("LocalSaida2", arma.transform, 0.3f, 0.6f);
                    // Joy fires from two outlets set symmetrically at x = -0.3 and x = 0.3; the
                    // shared outlet is moved left only after the second is made.
                    saida.transform.localPosition = new Vector3(-0.3f, 0.6f, 0);
                    break;
                case 3: arma.AddComponent<Tiro_Akemi>().LocalSaida = saida; break;
                case 4: arma.AddComponent<Tiro_Luck>().LocalSaida = saida; break;
                case 5: arma.AddComponent<Tiro_Caua>().LocalSaida = saida; break;
                default: arma.AddComponent<Tiro_Luana>().LocalSaida = saida; break;
            }
            // The clip name follows the object name, for example "tiro_Flower" or, for the
            // Halloween set, "tiro_HFlower", routed to the "Efeitos" group.
            Fonte(arma, "tiro_" + nome, "Efeitos", 0.3f);

            // Movimento is wired last, after every child is built, so it gets the finished shield,
            // magnet, weapon and weapon Animator.
            movimento.Escudo = escudo;
            movimento.Efeito_Ima = ima;
            movimento.tiro = arma;
            movimento.Arma_Animator = animador;
            return moto;
        }

        static GameObject MotoPerdida(int tipo)
        {
            // Lost motos always use the plain pilot name, for example "Nova_Joy", with the N_Hero
            // tag.
            GameObject g = Objeto("Nova_" + Pilotos[tipo], tag: "N_Hero");
            Corpo(g, 0.8f, 1.2f);
            g.AddComponent<Nave_Perdida>().tipo_nave = tipo;
            return g;
        }

        static GameObject Chave(int cor)
        {
            GameObject g = Objeto("chave_" + chaves[cor], tag: "moeda_moto");
            // Keys get only a trigger box and no Rigidbody2D, unlike the item pickups.
            Caixa(g, 0.5f, 0.5f);
            // The colour is the pilot index, 0 to 6, the same order as the scoreboard slots.
            g.AddComponent<Moedas>().cor_moeda = cor;
            return g;
        }

        static void Item(string nome, string tag)
        {
            // Each item is a 0.7 by 0.7 trigger body with no script; the game tells it apart by
            // its tag.
            EngineHost.RegisterPrefab("Prefab/MoedasMoto/" + nome, () =>
            {
                GameObject g = Objeto(nome, tag: tag);
                Corpo(g, 0.7f, 0.7f);
                return g;
            });
        }

        // ---------- tiros ----------

        static GameObject Tiro(string nome, string tag = "Bala")
        {
            GameObject g = Objeto(nome, tag: tag);
            Corpo(g, 0.2f, 0.4f);
            g.AddComponent<Tiro>();
            return g;
        }

        static GameObject TiroLuana()
        {
            GameObject g = Tiro("tiro_luana");
            // The explosion prefab comes from the same path that Registrar registers
            // explosao_luana under; Tiro_Luana_Explosivo needs it to carry a Tiro component, which
            // the Tiro factory adds.
            g.AddComponent<Tiro_Luana_Explosivo>().Explosao = Resources.Load<GameObject>("Prefab/TiroMoto/explosao_luana");
            return g;
        }

        static GameObject TiroInimigo(string nome)
        {
            GameObject g = Objeto(nome.Substring(nome.LastIndexOf('/') + 1), tag: "AtkBoss");
            Corpo(g, 0.3f, 0.4f);
            g.AddComponent<Tiro_inimigo>();
            return g;
        }

        // ---------- inimigos ----------

        static void Inimigo(string caminho, Type script, float largura, float altura, Type atirador = null)
        {
            EngineHost.RegisterPrefab("Prefab/" + caminho, () =>
            {
                // The name is everything after the first '/', for example
                // "NovosInimigos/Tank_mini" gives "Tank_mini"; every path here has exactly one
                // slash.
                GameObject g = Objeto(caminho.Substring(caminho.IndexOf('/') + 1), tag: "Inimigos");
                Corpo(g, largura, altura);
                g.AddComponent<Inimigo>();
                g.AddComponent<SpriteRenderer>();
                // The root's "Explodiu" clip calls Destruir at its end, 0.4 s; the shooter of
                // AboboraP gets a link to this Animator.
                Animator pai = Animador(g, null, Clipe("Explodiu", 0.4f, false, (0.4f, "Destruir")));
                // script and atirador are given as Type, so each must be a Component type for
                // AddComponent to accept it.
                g.AddComponent(script);
                if (atirador != null)
                {
                    // O atirador do robô e da abóbora dispara pelo clipe em laço.
                    GameObject arma = Objeto("Arma", g.transform, 0, -0.5f);
                    // The 2 s clip loops with Atirar at 1.2 s, so the shooter fires once per
                    // cycle: at 1.2, 3.2, 5.2 s and so on.
                    Animador(arma, Clipe("Atirando", 2f, true, (1.2f, "Atirar")));
                    Component c = arma.AddComponent(atirador);
                    // Only the pumpkin shooter gets the parent's Animator; the robot shooter gets
                    // no link.
                    if (c is Inimigo_abobora_tiro abobora) abobora.paiAnim = pai;
                }
                return g;
            });
        }

        static GameObject Chefe(string nome, float largura, float altura)
        {
            // Bosses share the Inimigos tag, a trigger body, Inimigo and a SpriteRenderer; each
            // boss adds its own script and parts.
            GameObject g = Objeto(nome, tag: "Inimigos");
            Corpo(g, largura, altura);
            g.AddComponent<Inimigo>();
            g.AddComponent<SpriteRenderer>();
            return g;
        }

        // Explosão do chefe: o clipe toca ao ligar e termina em Desativa.
        static GameObject Explosao<T>(Transform pai) where T : MonoBehaviour
        {
            GameObject e = Objeto("explosao", pai);
            e.AddComponent<T>();
            Animador(e, Clipe("Explosao", 1f, false, (1f, "Desativa")));
            // Built switched off, so the clip starts only when the boss enables the explosion.
            e.SetActive(false);
            return e;
        }

        static GameObject Tanque()
        {
            GameObject g = Chefe("bossTank", 4.5f, 3.5f);
            var tanque = g.AddComponent<Bosstank>();
            // Local functions make new clips on each call, so every tank part's Animator gets its
            // own Ataque and Destruido clips.
            AnimationClip Ataque() => Clipe("Ataque", 0.5f, false, (0.2f, "Atirar"));
            AnimationClip Destruido() => Clipe("Destruido", 0.5f, false);

            GameObject m = Objeto("metralhadora", g.transform, 0, -1.5f);
            // Each part's Ls children are its firing outlets, placed relative to that part.
            m.AddComponent<Bosstank_metralhadora>().Ls = Objeto("Ls", m.transform, 0, -0.4f);
            tanque.metralhadora = Animador(m, null, Ataque(), Destruido());

            GameObject b = Objeto("bomba", g.transform, 0, 0.5f);
            var bomba = b.AddComponent<Bosstank_bomba>();
            bomba.Ls1 = Objeto("Ls1", b.transform, 0.5f, 0);
            bomba.Ls2 = Objeto("Ls2", b.transform, -0.5f, 0);
            tanque.bomba = Animador(b, null, Ataque(), Destruido());

            GameObject cg = Objeto("canhaoG", g.transform, 0, -1f);
            var canhaoG = cg.AddComponent<Bosstank_canhaog>();
            canhaoG.Ls1 = Objeto("Ls1", cg.transform, -1.2f, -0.6f);
            canhaoG.Ls2 = Objeto("Ls2", cg.transform, 1.2f, -0.6f);
            tanque.canhaoG = Animador(cg, null, Ataque(), Destruido());

            GameObject cm = Objeto("canhaoM", g.transform, 0, -1.2f);
            cm.AddComponent<Bosstank_canhaom>().Ls = Objeto("Ls", cm.transform, 0, -0.5f);
            tanque.canhaoM = Animador(cm, null, Ataque(), Destruido());

            // The spikes' Animator gets no clips at all.
            tanque.espinhos = Animador(Objeto("espinhos", g.transform), null);
            tanque.explosao = Explosao<Explosao>(g.transform);
            return g;
        }

        static GameObject Escorpiao()
        {
            GameObject g = Chefe("escorpiao", 4f, 3f);
            var escorpiao = g.AddComponent<Boss_Scorpion>();

            GameObject garra = Objeto("Garra", g.transform, 1.5f, -1.2f);
            var atira = garra.AddComponent<AtiraGarra>();
            atira.Ls1 = Objeto("Ls1", garra.transform, 0, -0.5f);
            // The destroyed claw is a sibling placed at the same spot as the live claw, kept
            // switched off.
            atira.Destruido = Objeto("GarraDestruida", g.transform, 1.5f, -1.2f, ativo: false);
            // The claw's Ataque fires Atirar at 0.3 s; Destruido calls Desativa at its end, 0.5 s.
            escorpiao.Garra = Animador(garra, null, Clipe("Ataque", 0.6f, false, (0.3f, "Atirar")), Clipe("Destruido", 0.5f, false, (0.5f, "Desativa")));

            // Os raios da arma ficam no corpo: ligados pelo clipe, apagam-se no fim do próprio clipe.
            GameObject Raio(string nome, float x)
            {
                // The rays hang from the body: a 0.6 by 9 box centred at y = -6 covers y = -10.5
                // to -1.5 below the boss.
                GameObject r = Objeto(nome, g.transform, x, -6f, tag: "AtkBoss");
                Caixa(r, 0.6f, 9f);
                r.AddComponent<DesativaTiro>();
                // The 1 s ray clip calls DeativaArma at its end, so each ray switches itself off
                // after one pass.
                Animador(r, Clipe("Raio", 1f, false, (1f, "DeativaArma")));
                r.SetActive(false);
                return r;
            }
            GameObject a = Objeto("Arma", g.transform, 0, -1f);
            var arma = a.AddComponent<AtivaTiroScorpion>();
            arma.TiroScorpionC = Raio("TiroScorpionC", 0);
            arma.TiroScorpionD = Raio("TiroScorpionD", 1.2f);
            arma.Destruido = Objeto("ArmaDestruida", g.transform, 0, -1f, ativo: false);
            // "centro" and "direita" call AtivaTiroC and AtivaTiroD at 0.3 s, which match the rays
            // at x = 0 and x = 1.2.
            escorpiao.Arma = Animador(a, null, Clipe("centro", 0.5f, false, (0.3f, "AtivaTiroC")),
                Clipe("direita", 0.5f, false, (0.3f, "AtivaTiroD")), Clipe("Destruido", 0.5f, false, (0.5f, "Desativa")));

            escorpiao.Rabo = Animador(Objeto("Rabo", g.transform, 0, 1.5f), null, Clipe("Ataque_rabo", 1f, false));
            escorpiao.Patas = new System.Collections.Generic.List<GameObject>();
            // The legs go two per side: i = 0 and 1 at x = -2, i = 2 and 3 at x = 2, with even i
            // at y = 0.5 and odd i at y = -0.5.
            for (int i = 0; i < 4; i++) escorpiao.Patas.Add(Objeto("Pata" + i, g.transform, i < 2 ? -2f : 2f, i % 2 == 0 ? 0.5f : -0.5f));
            escorpiao.explosao = Explosao<ExplosaoScorpion>(g.transform);
            return g;
        }

        static GameObject Abobora()
        {
            GameObject g = Chefe("BossAbobora", 3.5f, 3.5f);
            var abobora = g.AddComponent<BossAbobora>();
            // Unlike the other bosses, the pumpkin's Animator sits on its root, and its Ataque
            // clip calls Atacar at 0.1 s.
            abobora.AboboraAnim = Animador(g, null, Clipe("Ataque", 0.5f, false, (0.1f, "Atacar")));
            abobora.arma = Objeto("arma", g.transform, 0, -1.6f).AddComponent<BossAboboraTiro>();
            // The pumpkin reuses the scorpion's explosion script.
            abobora.explosao = Explosao<ExplosaoScorpion>(g.transform);
            return g;
        }
    }
}
