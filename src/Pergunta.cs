using System;
using System.Collections.Generic;
using UnityEngine;

public class Pergunta
{
    private Pergunta()
    {
        alternativas = new List<string>();
    }
    private static List<Pergunta> perguntas = new List<Pergunta>();
    /// <summary>
    /// Parses the "PerguntaTeste" resource on first use and caches it, so later calls return the
    /// same list. A question is added only at a "---" line, so anything after the last delimiter is
    /// dropped.
    /// </summary>
    public static List<Pergunta> Todas
    {
        get {
            // retorna o mesmo que tem na memoria
            if(perguntas.Count > 0) return perguntas;
            
            // como só cria a instancia de uma pergunta quando tem pergunta
            // eu criar uma instancia aqui para usar no foreach
            // lembrar que no foreach eu "adiciono" a pergunta na lista
            // e crio uma nova instancia
            TextAsset arqPerguntas =  Resources.Load("PerguntaTeste") as TextAsset;
            Pergunta pergunta = new Pergunta();
            int numAlt = 0;

            // primeiro separo por ponto de quebra de linha
            foreach (string texto in arqPerguntas.text.Split('\n'))
            {
                // verificao se chegou no delimitador que indica fim de pergunta
                if(texto.StartsWith("---")) {
                    // o delimitador tem utilidade de fazer com que
                    // o "ultimo" dado seja isnerido
                     perguntas.Add(pergunta);
                     
                     //agora cria uma nova instancia para continuar a processar o arquivo.
                     pergunta = new Pergunta();
                     numAlt = 0;
                }
                else if(texto.Trim().StartsWith("#)"))
                {
                    // Counting starts at 1, so alternativaCorreta is 1-based and matches keys 1 to
                    // 4. It stays 0 when no line ends with "<--".
                    numAlt++;

                    if(texto.Trim().EndsWith("<--"))
                        pergunta.alternativaCorreta = numAlt;

                    // Only the markers are removed. Spaces and a trailing '\r' from CRLF files
                    // stay in the text.
                    pergunta.alternativas.Add(texto.Replace("<--", string.Empty)
                        .Replace("#)", string.Empty));
                } else {
                    // Every other line, blank ones included, overwrites the statement, so the last
                    // one before "---" wins.
                    pergunta.enunciado = texto;
                }
            }
            return perguntas;
        }
    }

    public string enunciado { get; set; }

    public List<string> alternativas { get; set; }

    public int alternativaCorreta { get; set; }
}
