using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one of seven texts, picked once in Start; the same pick is reapplied to the label every
/// frame.
/// </summary>
public class CaixaDeTextos : MonoBehaviour
{
    //Guardar os textos aqui
    private Text objetoTexto;

    /// <summary>
    /// Needs at least seven entries, since the pick indexes up to texto[6].
    /// </summary>
    public string[] texto;

    //Escolher o texto aleatorio
    private int randomico;

    // Start is called before the first frame update
    void Start()
    {
        //Selecionando a escolha de qual texto vai aparececer na cena final
        randomico = Random.Range(1, 8);

        //Buscando pelo Texto
        objetoTexto = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        //Chama a função
        AlternarTextos();
    }

    //Essa função é para mostrar qual o texto tem que aparecer
    void AlternarTextos()
    {
        // Random.Range(1, 8) with ints excludes 8, so randomico is 1 to 7 and maps to
        // texto[randomico - 1].
        if (randomico == 1)
        {
            objetoTexto.text = texto[0];
        }

        if (randomico == 2)
        {
            objetoTexto.text = texto[1];
        }

        if (randomico == 3)
        {
            objetoTexto.text = texto[2];
        }

        if (randomico == 4)
        {
            objetoTexto.text = texto[3];
        }

        if (randomico == 5)
        {
            objetoTexto.text = texto[4];
        }

        if (randomico == 6)
        {
            objetoTexto.text = texto[5];
        }

        if (randomico == 7)
        {
            objetoTexto.text = texto[6];
        }
    }
}
