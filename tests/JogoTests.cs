/*
 * Drives the example game without a display: each test starts a scene with Jogo.Iniciar, feeds it
 * text commands (move, key, wait, hold, send, click) through Jogo.Executar, and then inspects
 * objects looked up by name with Jogo.Achar. The small helpers read a label's text, whether an
 * object is active, the current scene name, the question on screen and the timer. Coletar is the
 * shared walk-through that collects one painting, and the level and cemetery tests call it three
 * times in key order Z, X, C.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the plan, each started through the example's own scenes and played with its
/// typed commands. Engine state is static, so the tests of this one class run one at a time.
/// </summary>
public class JogoTests : IDisposable
{
    public void Dispose()
    {
        // xUnit calls Dispose after each test, so a test that ends with the game paused at time
        // scale 0 does not carry that frozen clock into the next test.
        Time.timeScale = 1f;
    }

    static void Rodar(params string[] linhas)
    {
        // Commands run strictly in the given order, so each one sees the state left by the one
        // before it.
        foreach (string linha in linhas)
        {
            Jogo.Executar(linha);
        }
    }

    static GameObject Achar(string nome) => Jogo.Achar(nome);

    static string Texto(string nome) => Achar(nome).GetComponent<Text>().text;

    /// <summary>
    /// Uses activeInHierarchy, so an object counts as hidden when any parent is inactive; the
    /// checks on activeSelf elsewhere look only at the object's own flag.
    /// </summary>
    static bool Ativo(string nome) => Achar(nome).activeInHierarchy;

    /// <summary>
    /// The scene at index 0 is taken as the current level.
    /// </summary>
    static string Cena => SceneManager.GetSceneAt(0).name;

    /// <summary>
    /// Single throws unless exactly one question in the bank has the displayed statement, so this
    /// also checks that the shown text comes from the bank.
    /// </summary>
    static Pergunta Atual() => Pergunta.Todas.Single(p => p.enunciado == Texto("Pergunta"));

    /// <summary>
    /// The pattern needs "Tempo: ", digits, a dot or comma, and exactly three decimals; Result
    /// rebuilds it with a dot so invariant parsing works, e.g. "Tempo: 12,345" becomes 12.345. A
    /// label that does not match makes Result throw.
    /// </summary>
    static float Tempo() => float.Parse(Regex.Match(Texto("Tempo"), @"^Tempo: (\d+)[.,](\d{3})$").Result("$1.$2"), System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// Walks up to the pintura: the other keys open nothing, its key opens a question, a wrong
    /// answer keeps it open, the right one collects the pintura into scoreboard slot "slot", and its
    /// key then opens nothing more.
    /// </summary>
    static void Coletar(string quadro, string tecla, int slot)
    {
        GameObject pintura = Achar(quadro), prompt = Achar("PainelColetar"), mensagem = Achar("Mensagem");
        Image placar = Achar("Slot" + slot).GetComponent<Image>();
        Vector3 q = pintura.transform.position;
        // Stands one unit past the painting on z; Invariant keeps a dot as the decimal separator
        // inside the command, and a bare key step follows before the prompt is read.
        Rodar(FormattableString.Invariant($"move {q.x} {q.y} {q.z + 1}"), "key");
        Assert.Equal($"PRESSIONE '{tecla}' PARA CAPTURAR", Texto("Capturar"));
        // Presses a key that belongs to another painting (X if this one uses Z, otherwise Z),
        // which must not open the question.
        Rodar(tecla == "Z" ? "key X" : "key Z");
        Assert.False(Ativo("PainelPerguntas"));

        Rodar("key " + tecla);
        Pergunta pergunta = Atual();
        Assert.Equal(pergunta.alternativas, new[] { "A1", "A2", "A3", "A4" }.Select(Texto));
        // alternativaCorreta % 4 + 1 maps 1→2, 2→3, 3→4 and 4→1, so this is always a wrong choice
        // among alternatives 1 to 4.
        Rodar("key Alpha" + (pergunta.alternativaCorreta % 4 + 1));
        Assert.True(Ativo("PainelPerguntas"));
        Assert.True(pintura.activeSelf);

        Rodar("key Alpha" + Atual().alternativaCorreta, "key");
        Assert.False(pintura.activeSelf);
        Assert.False(prompt.activeSelf);
        // Color alpha here is on a 0 to 255 scale: a collected slot reads 255, while an empty one
        // stays at 60.
        Assert.Equal(255, placar.color.a);
        // "Quadro0" has seven characters, so "Quadro04" yields "4" for the message.
        Assert.Equal("O quadro " + quadro.Substring(7) + " foi coletado", mensagem.GetComponent<Text>().text);
        Rodar("key " + tecla);
        Assert.False(Ativo("PainelPerguntas"));
    }

    [Fact]
    public void PortaMostraPainelDePertoEILevaAoPorto()
    {
        Jogo.Iniciar(Jogo.Abertura);
        Rodar("move 0 0 3.5", "key");
        Assert.True(Ativo("PainelPorta"));
        Rodar("move 0 0 2.9", "key");
        Assert.False(Ativo("PainelPorta"));
        Rodar("key I");
        Assert.Equal("PortoScene", Cena);
    }

    [Fact]
    public void RegrasMostramObjetivoComandosEFecham()
    {
        Jogo.Iniciar(Jogo.Abertura);
        // Each G advances the rules panel: first the objective, then how it works, and the third
        // press closes it.
        Rodar("key G");
        Assert.StartsWith("Objetivo", Texto("Frases"));
        Rodar("key G");
        Assert.StartsWith("Como funciona", Texto("Frases"));
        Rodar("key G");
        Assert.False(Ativo("PainelRegras"));
    }

    [Theory]
    [InlineData("PortoScene", 1, "CasteloScene")]
    [InlineData("CasteloScene", 4, "CemiterioScene")]
    public void NivelColetaTresQuadrosELevaAoProximo(string cena, int primeiro, string proxima)
    {
        Jogo.Iniciar(cena);
        // Porto holds paintings 01 to 03 and Castelo holds 04 to 06, hence the starting number.
        Coletar("Quadro0" + primeiro, "Z", 1);
        Assert.True(Ativo("PainelMensagem"));
        // The collection message hides itself within five seconds of game time.
        Rodar("wait 5");
        Assert.False(Ativo("PainelMensagem"));
        Coletar("Quadro0" + (primeiro + 1), "X", 2);
        Assert.Equal(cena, Cena);
        // Only the third painting switches to the next scene.
        Coletar("Quadro0" + (primeiro + 2), "C", 3);
        Assert.Equal(proxima, Cena);
    }

    [Fact]
    public void CemiterioColetaTresQuadrosEMostraVitoria()
    {
        Jogo.Iniciar("CemiterioScene");
        Coletar("Quadro07", "Z", 1);
        Coletar("Quadro08", "X", 2);
        Assert.False(Ativo("PainelVitoria"));
        Coletar("Quadro09", "C", 3);
        Assert.True(Ativo("PainelVitoria"));
        Assert.Matches(@"TEMPO: \d+[.,]\d{3}$", Texto("TextoVitoria"));
        // Victory hides the question, prompt and message panels, the pieces and the HUD.
        Assert.All(new[] { "PainelPerguntas", "PainelColetar", "PainelMensagem", "Pecas", "HUD" }, p => Assert.False(Ativo(p)));
    }

    [Fact]
    public void BancoDePerguntasTemEnunciadoQuatroAlternativasEResposta()
    {
        // Every question in the file begins with a line starting "---", so counting those lines
        // gives the number of questions the bank must parse.
        string arquivo = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "PerguntaTeste.txt"));
        List<Pergunta> todas = Pergunta.Todas;
        Assert.Equal(arquivo.Split('\n').Count(l => l.StartsWith("---")), todas.Count);
        Assert.Equal(todas.Count, todas.Select(p => p.enunciado).Distinct().Count());
        Assert.All(todas, p =>
        {
            Assert.False(string.IsNullOrWhiteSpace(p.enunciado));
            Assert.Equal(4, p.alternativas.Count);
            // The 1 to 4 range matches the Alpha1 to Alpha4 keys used to answer.
            Assert.InRange(p.alternativaCorreta, 1, 4);
        });
    }

    [Theory]
    [InlineData("PortoScene", -2)]
    [InlineData("CasteloScene", 6)]
    [InlineData("CemiterioScene", -2)]
    public void QuedaMostraCaiuERecarregaONivel(string cena, float abaixo)
    {
        Jogo.Iniciar(cena);
        GameObject player = Achar("Player");
        Rodar("key");
        Assert.False(Ativo("PainelCaiu"));
        // Each scene has its own fall height: -2 in Porto and Cemiterio, 6 in Castelo.
        Rodar(FormattableString.Invariant($"move 0 {abaixo} 0"), "key");
        Assert.True(Ativo("PainelCaiu"));
        // At 2.9 s the same Player still exists; the extra 0.1 s reaches 3 s and reloads the
        // scene, which creates a new Player.
        Rodar("wait 2.9");
        Assert.Same(player, Achar("Player"));
        Rodar("wait 0.1");
        Assert.NotSame(player, Achar("Player"));
        Assert.Equal(cena, Cena);
        Assert.False(Ativo("PainelCaiu"));
    }

    [Fact]
    public void CronometroCrescePausaESegueEntreNiveis()
    {
        Jogo.Iniciar("PortoScene");
        Rodar("key");
        float inicio = Tempo();
        Rodar("wait 1");
        // Compared to three decimals, the precision the timer label shows.
        Assert.Equal(inicio + 1f, Tempo(), 3);
        Rodar("key P");
        float pausado = Tempo();
        Rodar("wait 1");
        // While paused the time scale is 0, so the reading must not change at all.
        Assert.Equal(pausado, Tempo());
        // The timer is not reset when the next level loads through the menu: it stays above the
        // paused reading.
        Rodar("key P", "send MenuPause(Clone) SceneLoad CasteloScene", "key");
        Assert.Equal("CasteloScene", Cena);
        Assert.True(Tempo() > pausado);
    }

    [Fact]
    public void MenuPausePausaRetomaESai()
    {
        Jogo.Iniciar("PortoScene");
        GameObject canvas = Achar("CanvasPause");
        Rodar("key P");
        Assert.True(canvas.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Rodar("key P");
        Assert.False(canvas.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        // The Retomar button resumes exactly as a second P does.
        Rodar("key P", "send MenuPause(Clone) Retomar");
        Assert.False(canvas.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Rodar("key P");
        Assert.True(canvas.activeSelf);
        Rodar("send MenuPause(Clone) Sair");
        // Player.quit records that a quit was requested, so the test can check it without closing
        // anything.
        Assert.True(Player.quit);
    }

    [Fact]
    public void PauseControllerPausaRetomaComPOuKESaiComL()
    {
        Jogo.Iniciar("CasteloScene");
        // L and K do nothing while the game is not paused.
        Rodar("key L", "key K");
        Assert.False(Player.quit);
        Assert.False(Ativo("CanvasPause"));
        Rodar("key P");
        Assert.True(Ativo("CanvasPause"));
        Assert.Equal(0f, Time.timeScale);
        Rodar("key P");
        Assert.False(Ativo("CanvasPause"));
        Assert.Equal(1f, Time.timeScale);
        // K resumes and L quits, but only while paused.
        Rodar("key P", "key K");
        Assert.False(Ativo("CanvasPause"));
        Assert.Equal(1f, Time.timeScale);
        Rodar("key P", "key L");
        Assert.True(Player.quit);
    }

    [Fact]
    public void BotoesDoMenuCarregamCenaEAbremURL()
    {
        Jogo.Iniciar("PortoScene");
        GameObject canvas = Achar("CanvasPause");
        // Loading a scene from the pause menu also hides the canvas and restores normal time.
        Rodar("key P", "send MenuPause(Clone) SceneLoad CemiterioScene");
        Assert.False(canvas.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("CemiterioScene", Cena);

        Jogo.Iniciar("PortoScene");
        TextWriter console = Console.Out;
        var saida = new StringWriter();
        Console.SetOut(saida);
        Rodar("send MenuPause(Clone) LoadURL https://exemplo.org/cg");
        // Console output is restored before the assertion, so a failure cannot leave standard
        // output redirected.
        Console.SetOut(console);
        Assert.Contains("OpenURL https://exemplo.org/cg", saida.ToString());
    }

    [Fact]
    public void EstaminaGastaCorrendoERecuperaNoIntervalo()
    {
        Jogo.Iniciar("PortoScene");
        Slider barra = Achar("Estamina").GetComponent<Slider>();
        // Shift with W drains the bar from 1 to 0.92. W alone then recovers 0.02 to 0.94, and
        // shift with no movement key also recovers, to 0.96. A full second of waiting fills it
        // back to 1.
        Rodar("hold LeftShift W 10");
        Assert.Equal(0.92f, barra.value, 4);
        Rodar("hold W 10");
        Assert.Equal(0.94f, barra.value, 4);
        Rodar("hold LeftShift 5");
        Assert.Equal(0.96f, barra.value, 4);
        Rodar("wait 1");
        Assert.Equal(1f, barra.value);
    }

    [Theory]
    [InlineData("Tab", "Pecas", "entrarMenu")]
    [InlineData("Alpha1", "Portao", "Abrir")]
    [InlineData("Alpha8", "Cabine", "start")]
    public void TeclaPoeAnimacaoEmMarcha(string tecla, string objeto, string parametro)
    {
        Jogo.Iniciar("PortoScene");
        Animator animador = Achar(objeto).GetComponent<Animator>();
        Rodar("key");
        // The animator has no parameters set until its key is pressed.
        Assert.Empty(animador.parameters);
        Rodar("key " + tecla);
        Assert.True(animador.parameters[parametro]);
    }

    [Fact]
    public void TesteDeCorClareiaOPrimeiroSlot()
    {
        Jogo.Iniciar("PortoScene");
        // M lights up only the first slot, to alpha 255, and leaves slot 2 at 60.
        Rodar("key M");
        Assert.Equal(255, Achar("Slot1").GetComponent<Image>().color.a);
        Assert.Equal(60, Achar("Slot2").GetComponent<Image>().color.a);
    }

    [Fact]
    public void TrocaDeCameraAtivaSoAProximaEVoltaAPrimeira()
    {
        Jogo.Iniciar("PortoScene");
        string[] cameras = { "Camera01", "Camera02", "Camera03" };
        Assert.Equal("Camera01", Texto("NomeCamera"));
        foreach (string proxima in new[] { "Camera02", "Camera03", "Camera01" })
        {
            // Each NextCamera moves one step along Camera01 → 02 → 03 → 01, and only the named
            // camera is left active.
            Rodar("send Canvas NextCamera");
            Assert.Equal(proxima, Texto("NomeCamera"));
            Assert.Equal(new[] { proxima }, cameras.Where(c => Achar(c).activeSelf));
        }
    }

    [Fact]
    public void CliqueEmReiniciarRecarregaACena()
    {
        Jogo.Iniciar(Jogo.Abertura);
        GameObject player = Achar("Player");
        Rodar("send Reiniciar OnPointerClick");
        Assert.Equal(Jogo.Abertura, Cena);
        // A new Player instance shows that the scene really was reloaded.
        Assert.NotSame(player, Achar("Player"));
    }

    [Fact]
    public void CliqueNoChaoPoeOAlvoEOSeguidorVai()
    {
        Jogo.Iniciar(Jogo.Abertura);
        Rodar("click 3 4");
        Vector3 alvo = Achar("Alvo").transform.position;
        // The click's two numbers become the target's x and z, with y set to 1.5; after one more
        // step the follower stands exactly on that spot.
        Assert.Equal((3f, 1.5f, 4f), (alvo.x, alvo.y, alvo.z));
        Rodar("key");
        Assert.Equal(alvo, Achar("Seguidor").transform.position);
    }
}
