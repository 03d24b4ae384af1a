// The host's part, played in place of Unity: the five scenes built in code, their fields set as
// Unity's scene loading sets them, and a click delivered as Unity delivers it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code and delivers clicks; Register must run before Engine.Load,
/// which clears the current objects, calls the builder, then wakes the new scripts.
/// </summary>
public static class Scenes
{
    // Each button's onClick, as wired in the scene.
    static readonly Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action>();

    public static void Register()
    {
        // Builders only create objects and set fields; Awake runs after the builder returns, so
        // every reference set here is already in place.
        Engine.Register("Main_Menu", MainMenu);
        Engine.Register("Intervalo", () => Obj("Intervalo").AddComponent<CarregarFase_1>().nomeDoLevel = "Fase_1");
        Engine.Register("Fase_1", Fase1);
        Engine.Register("Final", Final);
        // Derrota reuses RestartButton, so that scene holds only the Reiniciar button.
        Engine.Register("Derrota", RestartButton);
    }

    /// <summary>
    /// The mouse pressed and released on the object: the button's onClick, else OnMouseDown then
    /// OnMouseUp on its scripts; then one frame.
    /// </summary>
    public static void Click(GameObject target)
    {
        // A registered button runs only its onClick; any other object gets OnMouseDown then
        // OnMouseUp, each called on every script that declares it, and scripts without it are
        // skipped.
        if (buttons.TryGetValue(target, out var onClick))
            onClick();
        else
        {
            Engine.Send(target, "OnMouseDown");
            Engine.Send(target, "OnMouseUp");
        }
        // The frame runs Start, Update, due coroutines and any scene requested during the click,
        // so a load asked for by onClick has happened when Click returns.
        Engine.Frame();
    }

    static void MainMenu()
    {
        var menu = Obj("Menu").AddComponent<SelectionCharacterMainMenu>();
        // Both characters start inactive, so their scripts get no Awake until SetActive(true).
        menu.object_1 = Obj("Personagem_1", false);
        menu.object_2 = Obj("Personagem_2", false);
        var music = Obj("Musica");
        // A 60-second clip; the menu test expects it unplayed after the first frame and played
        // within 1.1 s.
        music.AddComponent<AudioSource>().clip = new AudioClip("trilha_menu", 60);
        music.AddComponent<TrilhaSonoraCena>();
        var play = Obj("Jogar").AddComponent<CarregarIntervalo>();
        play.irParaIntervalo = "Intervalo";
        buttons[play.gameObject] = play.Intervalo;
    }

    static void Fase1()
    {
        var controller = Obj("Controller").AddComponent<SceneController>();
        controller.gameObject.AddComponent<AudioSource>();
        controller.soundLose = new AudioClip("som_perda", 1);
        controller.soundInvestment = new AudioClip("som_investimento", 1);
        controller.proximaCena = "Final";
        controller.cenaParaPerda = "Derrota";

        // One template card with a child back: Engine.Copy clones children found by their parent
        // link and repoints fields that refer inside the original, so each copy's cardBack and
        // cardBackGO name its own Verso while controller still names the single SceneController.
        var card = Obj("Carta");
        card.transform.position = new Vector3(-3.5f, 0.85f, 0);
        card.AddComponent<SpriteRenderer>();
        card.AddComponent<AudioSource>();
        var back = Obj("Verso");
        back.transform.parent = card.transform;
        back.AddComponent<Animator>();
        var memoryCard = card.AddComponent<MemoryCard>();
        memoryCard.soundCard = new AudioClip("som_carta", 0.5f);
        memoryCard.soundStart = new AudioClip("som_inicio", 2);
        memoryCard.cardBackGO = back;
        // Set works by field name, so a missing name makes GetField return null and the call
        // throws.
        Set(memoryCard, "cardBack", back);
        Set(memoryCard, "controller", controller);

        Set(controller, "originalCard", memoryCard);
        // Six sprites, carta_0 to carta_5; the board test expects each card's sprite named carta_
        // plus its id.
        Set(controller, "images", Enumerable.Range(0, 6).Select(i => new Sprite("carta_" + i)).ToArray());
        Set(controller, "scoreLabel", Label("Score", "Score: 0"));
        controller.textoReserva = Label("Reserva", "Reserva R$: 500");
        controller.normal = Animated("Normal");
        controller.venceu = Animated("Venceu", false);
        controller.perdeu_1 = Animated("Perdeu_1", false);
        controller.perdeu_2 = Animated("Perdeu_2", false);
        controller.notaVoante = Animated("NotaVoante");
        // For i from 1 to 6 the field names are built from i; only Pergunta_1 starts active and
        // every Resposta starts hidden.
        for (int i = 1; i <= 6; i++)
        {
            Set(controller, "objectIcon_" + i, Animated("Icone_" + i));
            Set(controller, "textIcon_" + i, Animated("Texto_" + i));
            Set(controller, "spritePerg_" + i, Obj("Pergunta_" + i, i == 1));
            Set(controller, "spriteResp_" + i, Obj("Resposta_" + i, false));
        }
        controller.objectFather = Obj("Cartas").transform;
    }

    static void Final()
    {
        var box = Obj("Texto");
        box.AddComponent<Text>();
        // The Text sits on the same object; the final test expects its text, after one frame, to
        // be one of these seven lines.
        box.AddComponent<CaixaDeTextos>().texto = new[]
        {
            "Guarde uma parte do que ganha antes de gastar.",
            "Uma reserva de emergência paga os imprevistos sem dívidas.",
            "Compare preços antes de comprar.",
            "Com juros compostos, o dinheiro guardado cresce com o tempo.",
            "Anote seus gastos para saber para onde vai o dinheiro.",
            "Antes de uma compra por impulso, espere um dia.",
            "Investir cedo vale mais do que investir muito.",
        };
        RestartButton();
    }

    static void RestartButton()
    {
        var restart = Obj("Reiniciar").AddComponent<UIButton>();
        // The delegate is bound to this UIButton, so clicking Reiniciar calls its Restart.
        buttons[restart.gameObject] = restart.Restart;
    }

    static GameObject Obj(string name, bool active = true)
    {
        var o = new GameObject(name);
        // SetActive(false) does not wake, so an inactive object's scripts wait until it is
        // activated.
        if (!active) o.SetActive(false);
        return o;
    }

    static GameObject Animated(string name, bool active = true)
    {
        var o = Obj(name, active);
        // The host prints and the tests read this Animator's State and Bools.
        o.AddComponent<Animator>();
        return o;
    }

    static TextMesh Label(string name, string text)
    {
        var label = Obj(name).AddComponent<TextMesh>();
        label.text = text;
        return label;
    }

    // Sets a field, private [SerializeField] ones included, by reflection as the scene loader does.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .SetValue(target, value);
}
