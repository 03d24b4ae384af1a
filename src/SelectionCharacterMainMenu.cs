using UnityEngine;

/// <summary>
/// Shows one of two characters on the main menu, picked once in Start.
/// </summary>
public class SelectionCharacterMainMenu : MonoBehaviour
{
    //Essa função é pra alterar os personagens de acordo no menu principal

    //Cria dois objetos que serão atribuidos em cada alteração
    public GameObject object_1;
    public GameObject object_2;

    //Definir o random
    private int randomico;
    // Start is called before the first frame update
    void Start()
    {
        //Alterar os personagens randomicamente
        randomico = Random.Range(1, 4);
    }

    // Update is called once per frame
    void Update()
    {
        //Chama a função no update
        AlternarPersonagem();
    }

    //Função pra fazer a personagem aparecer no menu principal
    void AlternarPersonagem()
    {

        // Range 1 to 3, so object_1 appears two times in three; the other object is never turned
        // off here and keeps its scene state.
        if (randomico == 3 || randomico == 1)
        {
            //O personagem 1 vai aparecer
            object_1.SetActive(true);

        }

        if (randomico == 2)
        {
            //O personagem 2 vai aparecer
            object_2.SetActive(true);
        }
    }
}
