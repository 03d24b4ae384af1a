/*
 * xUnit tests that load the example's scenes through Engine, drive them with Scenes.Click and
 * Engine.Run, and check the objects, animator states, sounds, texts and scene names a player would
 * meet. Engine and Scenes keep static state, so every test starts with Begin, which reloads a
 * scene and runs one frame. Cards are found by their MemoryCard component and paired by id, so the
 * tests hold for any shuffle. Console output and error are sent to StringWriters so printed lines
 * can be read or counted.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test builds its scene with the example's own scene code and drives it with clicks and frames.
public class GameTests
{
    /// <summary>
    /// Registers all five scenes once, before any test calls Engine.Load.
    /// </summary>
    static GameTests() => Scenes.Register();

    static void Begin(string scene)
    {
        Engine.Load(scene);
        // The frame runs Start on every active script, repeating while new unstarted ones appear,
        // such as copies made during another Start, so the scene is set up before the test looks.
        Engine.Frame();
    }

    /// <summary>
    /// Returns the earliest created object with that name and throws if there is none.
    /// </summary>
    static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);

    static string State(string name) => Find(name).GetComponent<Animator>().State;

    /// <summary>
    /// Cards in creation order, so cards[0] is the scene's own Carta, built before any copy.
    /// </summary>
    static MemoryCard[] Cards() => Engine.Objects.Select(o => o.GetComponent<MemoryCard>()).Where(c => c != null).ToArray();

    // The first card and another one of the same id, or of another id.
    static MemoryCard[] Pair(bool matching)
    {
        var cards = Cards();
        // Takes the first later card whose id equality with cards[0] equals matching: ids 3, 1, 3
        // give cards[0] and cards[2] for true, cards[0] and cards[1] for false; none found throws.
        return new[] { cards[0], cards.Skip(1).First(c => (c.id == cards[0].id) == matching) };
    }

    static void Click(params MemoryCard[] cards)
    {
        // Each click is followed by one frame inside Scenes.Click.
        foreach (var card in cards) Scenes.Click(card.gameObject);
    }

    static void MatchAllPairs()
    {
        for (int id = 0; id < 6; id++)
        {
            // Waits 3.4 s, or 204 frames at 1/60 s, before each pair, the same wait the match test
            // allows before the next question shows.
            Engine.Run(3.4f);
            Click(Cards().Where(c => c.id == id).ToArray());
        }
    }

    static StringWriter Printed()
    {
        var printed = new StringWriter();
        // MonoBehaviour.print writes to Console, so the game's messages land in this writer.
        Console.SetOut(printed);
        return printed;
    }

    // Runs the frames and counts the lines the engine reports, such as a scene that is not listed.
    static int ReportedWithin(float seconds)
    {
        var errors = new StringWriter();
        Console.SetError(errors);
        Engine.Run(seconds);
        // LoadScene writes one error line per request for an unregistered name, so the line count
        // is the number of such requests.
        return errors.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Length;
    }

    [Fact]
    public void MainMenuShowsOneCharacterThenStartsTheMusic()
    {
        Begin("Main_Menu");
        // Exactly one of the two characters is active after the first frame.
        Assert.NotEqual(Find("Personagem_1").activeSelf, Find("Personagem_2").activeSelf);
        var music = Find("Musica").GetComponent<AudioSource>();
        Assert.Null(music.Played);
        // 1.1 s rounds to 66 frames.
        Engine.Run(1.1f);
        Assert.Equal(music.clip, music.Played);
    }

    [Fact]
    public void PlayLoadsTheIntervalThenTheLevel()
    {
        Begin("Main_Menu");
        // The click's own frame loads Intervalo before Click returns.
        Scenes.Click(Find("Jogar"));
        Assert.Equal("Intervalo", Engine.SceneName);
        Engine.Run(1.6f);
        Assert.Equal("Fase_1", Engine.SceneName);

        // The interval asks for its level once, not once a frame: a level not listed is reported once.
        Begin("Intervalo");
        // Changed after the first frame; the unregistered name is reported, not loaded, so each
        // repeated request would add a line.
        Find("Intervalo").GetComponent<CarregarFase_1>().nomeDoLevel = "Fase_2";
        Assert.Equal(1, ReportedWithin(2f));
    }

    [Fact]
    public void BoardHasTwelveShuffledPairsInTwoRowsOfSixAndPlaysTheStartSound()
    {
        Begin("Fase_1");
        var cards = Cards();
        Assert.Equal(new[] { 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 5 }, cards.Select(c => c.id).OrderBy(id => id));
        var start = cards[0].transform.position;
        // Each card's offset from cards[0] in grid steps, rounded to 3 places to absorb float
        // error, with y reversed so rows count downward; sorted, these must equal every (col, row)
        // cell.
        var cells = cards.Select(c => (Math.Round((c.transform.position.x - start.x) / SceneController.offsetX, 3),
                                       Math.Round((start.y - c.transform.position.y) / SceneController.offsetY, 3)));
        var grid = from col in Enumerable.Range(0, SceneController.gridCols)
                   from row in Enumerable.Range(0, SceneController.gridRows)
                   select ((double)col, (double)row);
        Assert.Equal(grid.OrderBy(c => c), cells.OrderBy(c => c));
        Assert.All(cards, c => Assert.Equal("carta_" + c.id, c.GetComponent<SpriteRenderer>().sprite.name));
        // The clones share the template's soundStart clip, since Copy repoints only fields that
        // refer inside the copied card.
        Assert.All(cards, c => Assert.Equal(c.soundStart, c.GetComponent<AudioSource>().Played));
    }

    [Fact]
    public void RevealHidesTheBackPlaysTheCardSoundAndTogglesPodeGirar()
    {
        Begin("Fase_1");
        var card = Cards()[0];
        var back = card.cardBackGO.GetComponent<Animator>();
        // Called directly, with no frame between press and release.
        card.OnMouseDown();
        Assert.True(back.Bools["pode_girar"]);
        card.OnMouseUp();
        Assert.False(back.Bools["pode_girar"]);
        Assert.False(card.cardBackGO.activeSelf);
        Assert.Equal(card.soundCard, card.GetComponent<AudioSource>().Played);
    }

    [Fact]
    public void RevealedCardIsIgnoredAndAThirdCardIsRefused()
    {
        Begin("Fase_1");
        var pair = Pair(matching: false);
        // The second click falls on a card already revealed, and the first question stays up.
        Click(pair[0], pair[0]);
        Assert.True(Find("Pergunta_1").activeSelf);
        Click(pair[1]);
        var third = Cards().First(c => !pair.Contains(c));
        Click(third);
        Assert.True(third.cardBackGO.activeSelf);
    }

    [Fact]
    public void RevealedCardTurnsFaceUpAndBackAfterAMismatch()
    {
        Begin("Fase_1");
        var pair = Pair(matching: false);
        Click(pair[0]);
        Engine.Run(1.1f);
        // Transform keeps angles in [0, 360), so a half turn reads near 180 and a full return near
        // 0.
        Assert.InRange(pair[0].transform.eulerAngles.y, 175f, 180f);
        Assert.True(pair[0].isFaceUp);
        Click(pair[1]);
        Engine.Run(2.7f);
        Assert.InRange(pair[0].transform.eulerAngles.y, 0f, 5f);
        Assert.False(pair[0].isFaceUp);
    }

    [Fact]
    public void MatchShowsTheAnswerThenTheNextQuestionTheIconsAndTheScore()
    {
        Begin("Fase_1");
        var printed = Printed();
        Click(Pair(matching: true));
        Assert.True(Find("Resposta_1").activeSelf);
        Assert.False(Find("Pergunta_1").activeSelf);
        Engine.Run(3.4f);
        Assert.False(Find("Resposta_1").activeSelf);
        Assert.True(Find("Pergunta_2").activeSelf);
        Assert.Equal("Colorido", State("Icone_1"));
        Assert.Equal("Valor_1", State("Texto_1"));
        Assert.Equal("som_investimento", Find("Controller").GetComponent<AudioSource>().Played.name);
        Assert.StartsWith("Carta", printed.ToString());
        Assert.Equal("Score: 1", Find("Score").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void MismatchHidesBothCardsAndCostsFifty()
    {
        Begin("Fase_1");
        var printed = Printed();
        var pair = Pair(matching: false);
        Click(pair);
        // After a mismatch the reserve drops by 50, from 500 to 450.
        Engine.Run(1.7f);
        Assert.All(pair, c => Assert.True(c.cardBackGO.activeSelf));
        Assert.Equal("som_perda", Find("Controller").GetComponent<AudioSource>().Played.name);
        Assert.Equal("Reserva R$: 450", Find("Reserva").GetComponent<TextMesh>().text);
        Assert.Equal("Nota_de_Asas", State("NotaVoante"));
        Assert.Contains("Sua reserva está em: 450", printed.ToString());
    }

    [Fact]
    public void TenthMismatchShowsALoserThenLoadsDerrota()
    {
        Begin("Fase_1");
        var pair = Pair(matching: false);
        // Nine mismatches with 2.7 s each, then a tenth, take the reserve from 500 down by ten
        // times 50 to 0.
        for (int i = 0; i < 9; i++)
        {
            Click(pair);
            Engine.Run(2.7f);
        }
        Click(pair);
        Engine.Run(1.7f);
        Assert.Equal("Reserva R$ 0", Find("Reserva").GetComponent<TextMesh>().text);
        Assert.False(Find("Normal").activeSelf);
        // Exactly one of the two loss figures is shown, playing the Perdedor state of the same
        // number.
        var loser = new[] { "Perdeu_1", "Perdeu_2" }.Single(name => Find(name).activeSelf);
        Assert.Equal(loser.Replace("Perdeu", "Perdedor"), State(loser));
        Engine.Run(2f);
        Assert.Equal("Derrota", Engine.SceneName);
    }

    [Fact]
    public void SixthPairShowsTheWinnerThenLoadsFinal()
    {
        Begin("Fase_1");
        MatchAllPairs();
        Assert.True(Find("Venceu").activeSelf);
        Assert.Equal("Vencedor", State("Venceu"));
        Engine.Run(2.1f);
        Assert.Equal("Final", Engine.SceneName);

        // The win asks for the next scene once, not once a frame: a scene not listed is reported once.
        Begin("Fase_1");
        // With an unregistered next scene, the win must request it only once within 3 s.
        Find("Controller").GetComponent<SceneController>().proximaCena = "Final_2";
        MatchAllPairs();
        Assert.Equal(1, ReportedWithin(3f));
    }

    [Fact]
    public void FinalShowsOneOfItsTextsAndRestartLoadsTheMainMenu()
    {
        Begin("Final");
        var box = Find("Texto");
        Assert.Contains(box.GetComponent<Text>().text, box.GetComponent<CaixaDeTextos>().texto);
        Scenes.Click(Find("Reiniciar"));
        Assert.Equal("Main_Menu", Engine.SceneName);
        // Derrota's Reiniciar button also leads back to Main_Menu.
        Begin("Derrota");
        Scenes.Click(Find("Reiniciar"));
        Assert.Equal("Main_Menu", Engine.SceneName);
    }
}
