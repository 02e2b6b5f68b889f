// The host's part, which Unity plays for the game: it builds the four scenes (Unity would load them
// from scene files, which are not written) and plays frames from typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.SceneUtils;

/// <summary>
/// Builds the four scenes and turns each typed command into zero or more frames, reporting scene
/// changes and quitting on standard output.
/// </summary>
public static class Jogo
{
    /// <summary>
    /// The opening scene's name, both when it is registered and when Main starts on it.
    /// </summary>
    public const string Abertura = "Abertura";

    /// <summary>
    /// The scene's first object as of the last report, or null before any. Avisar compares it by
    /// reference.
    /// </summary>
    static GameObject primeiroMostrado;

    public static void Main()
    {
        // Iniciar runs outside the try, so a failure while building the first scene ends the
        // program.
        Iniciar(Abertura);
        string linha;
        // The quit flag is checked before each read, so no line after Application.Quit is read.
        while (!Player.quit && (linha = Console.ReadLine()) != null)
        {
            try
            {
                // Script exceptions are already logged by Player.Invoke. The ones caught here come
                // from the command itself: an unknown key (ArgumentException), a bad number
                // (FormatException), a missing argument (IndexOutOfRangeException) or an unknown
                // object name (NullReferenceException). Avisar is then skipped, so a scene change
                // made before the failure is reported after the next good line.
                Executar(linha);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException)
            {
                Console.WriteLine("comando inválido: " + linha);
            }
        }
    }

    /// <summary>
    /// Registers the four scenes and starts the player on the named one.
    /// </summary>
    public static void Iniciar(string cena)
    {
        // AddScene overwrites by name, and Load looks builders up by name, so registration must
        // come before Start. An unregistered cena throws KeyNotFoundException.
        Player.AddScene(Abertura, CriarAbertura);
        Player.AddScene("PortoScene", CriarPorto);
        Player.AddScene("CasteloScene", CriarCastelo);
        Player.AddScene("CemiterioScene", CriarCemiterio);
        Player.Start(cena);
        // Reports the starting scene, since its first object differs from the stored one.
        Avisar();
    }

    public static void Executar(string linha)
    {
        // Empty entries are dropped, so repeated spaces are harmless, and a blank line gives an
        // empty array whose first element is null.
        string[] p = linha.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (p.FirstOrDefault())
        {
            case "key":
                // "key" with no names still plays one frame with no input.
                Quadro(Teclas(p.Skip(1)), null, null);
                break;
            case "hold":
                // For "hold W 3": the first frame has W pressed (Frame also counts pressed keys as
                // held), then two frames have it held only. A count of 1 or less plays the one
                // frame. A bare "hold" plays that frame, then fails parsing its own name as the
                // count.
                KeyCode[] teclas = Teclas(p.Skip(1).SkipLast(1));
                Quadro(teclas, null, null);
                for (int i = 1; i < int.Parse(p[^1]); i++)
                {
                    Quadro(null, teclas, null);
                }
                break;
            case "move":
                // Moves the first "Player" directly, without playing a frame.
                Achar("Player").transform.position = new Vector3(Numero(p[1]), Numero(p[2]), Numero(p[3]));
                break;
            case "click":
                // The click lasts one frame. Input keeps the point as mousePosition afterwards.
                Quadro(null, null, new Vector3(Numero(p[1]), Numero(p[2]), 0));
                break;
            case "send":
                // The optional fourth word reaches the method as a string. SendMessage drops it
                // for methods without parameters.
                Achar(p[1]).SendMessage(p[2], p.Length > 3 ? p[3] : null);
                // A scene load is applied only at the end of a frame, so one frame is played for
                // any load the message requested to take effect.
                Quadro(null, null, null);
                break;
            case "wait":
                // Frames = round(seconds / frameTime). "wait 0.5" gives 32 frames. Game time
                // advances by frameTime × timeScale per frame, so with timeScale 0 the frames pass
                // but no game time does.
                for (int i = 0; i < Math.Round(Numero(p[1]) / Player.frameTime); i++)
                {
                    Quadro(null, null, null);
                }
                break;
            case "show":
                Mostrar();
                break;
            // The blank line plays no frame.
            case null:
                break;
            default:
                // Caught in Main as an invalid command.
                throw new ArgumentException(linha);
        }
        Avisar();
    }

    /// <summary>
    /// The first object of that name in the loaded scene, or null.
    /// </summary>
    public static GameObject Achar(string nome)
    {
        // Exact, case-sensitive match over the scene in creation order. Inactive objects count.
        // Prefab objects never joined the scene, so they are not found.
        return Player.scene.FirstOrDefault(o => o.name == nome);
    }

    static void Quadro(KeyCode[] pressionadas, KeyCode[] seguradas, Vector3? clique)
    {
        // After a quit, the remaining frames of hold or wait do nothing.
        if (!Player.quit)
        {
            Player.Frame(pressionadas, seguradas, clique);
        }
    }

    /// <summary>
    /// Says when a scene was loaded (new objects, even under the same name) and when the game quit.
    /// </summary>
    static void Avisar()
    {
        // Reference comparison: a reload of the same scene creates new objects, so it is reported
        // again.
        if (Player.scene.FirstOrDefault() != primeiroMostrado)
        {
            primeiroMostrado = Player.scene.FirstOrDefault();
            Console.WriteLine("cena " + SceneManager.GetSceneAt(0).name);
        }
        // Main stops after the line that quit, so this prints once.
        if (Player.quit)
        {
            Console.WriteLine("Application.Quit");
        }
    }

    static void Mostrar()
    {
        Console.WriteLine("cena " + SceneManager.GetSceneAt(0).name);
        // Skips objects that are inactive themselves or under an inactive parent.
        foreach (GameObject go in Player.scene.Where(o => o.activeInHierarchy))
        {
            int profundidade = 0;
            // Depth is the number of ancestors. Each level indents two spaces.
            for (Transform t = go.transform.parent; t != null; t = t.parent)
            {
                profundidade++;
            }
            var partes = new List<string> { new string(' ', profundidade * 2) + go.name };
            Vector3 v = go.transform.position;
            // Only root objects show a position.
            if (profundidade == 0)
            {
                partes.Add(string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", v.x, v.y, v.z));
            }
            if (go.GetComponent<Text>() is Text texto)
            {
                // Newlines become " / " so each object stays on one output line.
                partes.Add("\"" + texto.text.Replace("\n", " / ") + "\"");
            }
            if (go.GetComponent<Image>() is Image imagem)
            {
                // Color32 channels print as bytes, e.g. "cor 255,255,255,60" for an untouched
                // scoreboard slot.
                partes.Add($"cor {imagem.color.r},{imagem.color.g},{imagem.color.b},{imagem.color.a}");
            }
            if (go.GetComponent<Slider>() is Slider barra)
            {
                partes.Add("valor " + barra.value.ToString("0.000", CultureInfo.InvariantCulture));
            }
            if (go.GetComponent<Animator>() is Animator animador)
            {
                // Parameters print as name=True or name=False, in dictionary order.
                partes.Add("animator " + string.Join(" ", animador.parameters.Select(kv => kv.Key + "=" + kv.Value)));
            }
            Console.WriteLine(string.Join(" ", partes));
        }
    }

    static KeyCode[] Teclas(IEnumerable<string> nomes)
    {
        // Enum.Parse is case-sensitive, also accepts numeric strings, and throws ArgumentException
        // for unknown names.
        return nomes.Select(n => Enum.Parse<KeyCode>(n)).ToArray();
    }

    static float Numero(string texto)
    {
        // Invariant culture: "0.5" parses the same under any locale.
        return float.Parse(texto, CultureInfo.InvariantCulture);
    }

    static GameObject Novo(string nome, GameObject pai, bool ativo = true)
    {
        // The GameObject constructor joins the scene when there is no parent or the parent is in
        // the scene. Otherwise the object stays outside the scene with it.
        var go = new GameObject(nome, pai?.transform);
        // An inactive object still belongs to the scene, but Frame gives its behaviours no Start
        // or Update until it and its parents are active.
        go.SetActive(ativo);
        return go;
    }

    static Text Texto(string nome, GameObject pai, string texto = "")
    {
        Text t = Novo(nome, pai).AddComponent<Text>();
        t.text = texto;
        return t;
    }

    static GameObject Animado(string nome, GameObject pai)
    {
        GameObject go = Novo(nome, pai);
        go.AddComponent<Animator>();
        return go;
    }

    /// <summary>
    /// While a builder runs, AddComponent only queues behaviours. Awake and OnEnable run after the
    /// builder returns, so fields assigned below are in place when they run.
    /// </summary>
    static void CriarAbertura()
    {
        Novo("Main Camera", null).AddComponent<Camera>().transform.position = new Vector3(0, 10, 0);
        GameObject player = Novo("Player", null);
        GameObject porta = Novo("Porta", null);
        porta.transform.position = new Vector3(0, 0, 5);
        GameObject seguidor = Novo("Seguidor", null);
        seguidor.AddComponent<TargetFollower>();
        // The follower gets its target through this field rather than from the scene.
        Novo("Alvo", null).AddComponent<PlaceTargetWithMouse>().setTargetOn = seguidor;

        GameObject canvas = Novo("Canvas", null);
        var inicial = canvas.AddComponent<InicialController>();
        inicial.Player = player.transform;
        inicial.Porta = porta.transform;
        inicial.panel = Texto("PainelPorta", canvas, "PRESSIONE 'I' PARA ENTRAR").gameObject;
        var regras = canvas.AddComponent<RegrasIniciais>();
        regras.panel = Novo("PainelRegras", canvas);
        regras.frases = Texto("Frases", regras.panel, "PRESSIONE 'G' PARA VER AS REGRAS");
        Novo("Reiniciar", canvas).AddComponent<LevelReset>();
    }

    static void CriarPorto()
    {
        // Paintings Quadro01 to Quadro03 at x = 10, 20 and 30 on the floor.
        Nivel n = CriarNivel(1, 0);
        n.player.AddComponent<GameOver>().panelCaiu = n.caiu;
        var jogo = n.canvas.AddComponent<GameController>();
        Ligar(jogo, n);
        jogo.quadro01 = n.quadros[0];
        jogo.quadro02 = n.quadros[1];
        jogo.quadro03 = n.quadros[2];
        Estamina(n.canvas);

        // Outside the scene, so its behaviours never run. Instantiate copies it with its
        // components and children and remaps references within the copy.
        GameObject menu = Player.Prefab("MenuPause");
        // The parent is outside the scene, so CanvasPause stays out too.
        menu.AddComponent<MenuPause>().canvasPause = Novo("CanvasPause", menu, false);
        menu.AddComponent<SceneAndURLLoader>();
        n.canvas.AddComponent<MenuSceneLoader>().menuUI = menu;

        // This behaviour's array holds Slot1 only, unlike the controller's three slots.
        n.placar[0].gameObject.AddComponent<TesteControllerCor>().imagem = new[] { n.placar[0] };
        var cameras = n.canvas.AddComponent<CameraSwitch>();
        cameras.text = Texto("NomeCamera", n.canvas);
        // Only the first camera object starts active.
        cameras.objects = new[] { Novo("Camera01", null), Novo("Camera02", null, false), Novo("Camera03", null, false) };
        Animado("Portao", null).AddComponent<PortaoManager>();
        Animado("Cabine", null).AddComponent<CabineController>();
    }

    static void CriarCastelo()
    {
        // Quadro04 to Quadro06 and the player all stand at y = 10.
        Nivel n = CriarNivel(4, 10);
        n.player.AddComponent<GameOverCastle>().panelCaiu = n.caiu;
        var jogo = n.canvas.AddComponent<GameControllerCastle>();
        Ligar(jogo, n);
        jogo.quadro04 = n.quadros[0];
        jogo.quadro05 = n.quadros[1];
        jogo.quadro06 = n.quadros[2];
        Estamina(n.canvas);
        n.canvas.AddComponent<PauseController>().canvasPause = Novo("CanvasPause", n.canvas, false);
    }

    static void CriarCemiterio()
    {
        // Quadro07 to Quadro09 at floor height.
        Nivel n = CriarNivel(7, 0);
        n.player.AddComponent<GameOverCemiterio>().panelCaiu = n.caiu;
        var jogo = n.canvas.AddComponent<GameControllerCemiterio>();
        Ligar(jogo, n);
        jogo.quadro07 = n.quadros[0];
        jogo.quadro08 = n.quadros[1];
        jogo.quadro09 = n.quadros[2];
        // The animated pieces object and the HUD from CriarNivel.
        jogo.panelPecas = n.pecas;
        jogo.panelCanvas = n.hud;
        // The victory panel starts inactive, with its text as a child.
        jogo.panelWin = Novo("PainelVitoria", n.canvas, false);
        jogo.textWin = Texto("TextoVitoria", jogo.panelWin);
        n.canvas.AddComponent<PauseController>().canvasPause = Novo("CanvasPause", n.canvas, false);
    }

    /// <summary>
    /// What the three levels share: the player on the floor, three paintings 10 units apart, the
    /// timer and scoreboard, the question, prompt, message and fall panels, and the pieces menu.
    /// </summary>
    static Nivel CriarNivel(int primeiro, float chao)
    {
        var n = new Nivel();
        n.player = Novo("Player", null);
        n.player.transform.position = new Vector3(0, chao, 0);
        n.quadros = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            n.quadros[i] = Novo("Quadro0" + (primeiro + i), null);
            // With primeiro 4 and chao 10: Quadro04 at (10, 10, 0), Quadro05 at (20, 10, 0),
            // Quadro06 at (30, 10, 0).
            n.quadros[i].transform.position = new Vector3(10 * (i + 1), chao, 0);
        }

        n.canvas = Novo("Canvas", null);
        n.hud = Novo("HUD", n.canvas);
        n.canvas.AddComponent<Cronometro>().cronometro = Texto("Tempo", n.hud);
        GameObject placar = Novo("Placar", n.hud);
        n.placar = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            n.placar[i] = Novo("Slot" + (i + 1), placar).AddComponent<Image>();
            // Every slot starts white at alpha 60.
            n.placar[i].color = new Color32(255, 255, 255, 60);
        }
        // The question, prompt, message and fall panels all start inactive. Their texts are
        // children.
        n.perguntas = Novo("PainelPerguntas", n.canvas, false);
        n.pergunta = Texto("Pergunta", n.perguntas);
        n.alternativas = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            n.alternativas[i] = Texto("A" + (i + 1), n.perguntas);
        }
        n.coletar = Novo("PainelColetar", n.canvas, false);
        n.capturar = Texto("Capturar", n.coletar);
        n.painelMensagem = Novo("PainelMensagem", n.canvas, false);
        n.mensagem = Texto("Mensagem", n.painelMensagem);
        n.caiu = Novo("PainelCaiu", n.canvas, false);
        n.pecas = Animado("Pecas", n.canvas);
        // The pieces object is shared with the level's game controller through Nivel.
        n.canvas.AddComponent<MenuItens>().pecas = n.pecas;
        return n;
    }

    /// <summary>
    /// The fields that GameController, GameControllerCastle and GameControllerCemiterio share.
    /// </summary>
    static void Ligar(dynamic controlador, Nivel n)
    {
        controlador.pergunta = n.pergunta;
        controlador.a1 = n.alternativas[0];
        controlador.a2 = n.alternativas[1];
        controlador.a3 = n.alternativas[2];
        controlador.a4 = n.alternativas[3];
        controlador.caputure = n.capturar;
        controlador.mensagem = n.mensagem;
        controlador.panelPerguntas = n.perguntas;
        controlador.panelColetar = n.coletar;
        controlador.panelMensagem = n.painelMensagem;
        controlador.Player = n.player.transform;
        // Same order as the paintings in CriarNivel.
        controlador.Quadros = n.quadros.Select(q => q.transform).ToArray();
        controlador.imagens = n.placar;
    }

    static void Estamina(GameObject canvas)
    {
        // Called for the port and castle only, not the cemetery.
        var ui = canvas.AddComponent<UIManager>();
        ui.lifeplayerBar = Novo("Vida", canvas).AddComponent<Slider>();
        // Sliders clamp to 0–1. Both bars start full.
        ui.lifeplayerBar.value = 1;
        ui.stamineBar = Novo("Estamina", canvas).AddComponent<Slider>();
        ui.stamineBar.value = 1;
        ui.decrease = 0.01f;
        ui.increase = 0.004f;
    }

    /// <summary>
    /// Carries the objects made by CriarNivel to each scene's builder: three paintings, three slots
    /// and four answer texts.
    /// </summary>
    class Nivel
    {
        public GameObject player, canvas, hud, perguntas, coletar, painelMensagem, caiu, pecas;
        public GameObject[] quadros;
        public Text pergunta, capturar, mensagem;
        public Text[] alternativas;
        public Image[] placar;
    }
}
