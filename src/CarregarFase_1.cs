using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the named scene after a delay, once the object is active.
/// </summary>
public class CarregarFase_1 : MonoBehaviour
{
    // Vou mudar as minhas cenas de acordo com o nome delas no Build Settings
    public string nomeDoLevel;

    //O tempo pra esperar na cena final
    public float espera = 1.5f;

    // Start is called before the first frame update
    void Start()
    {
        //Chama a coroutine
        StartCoroutine(CarregarFase1());
    }

    // Update is called once per frame
    void Update()
    {

    }

    //Quando o personagem vencer o jogo
    IEnumerator CarregarFase1()
    {
        //Vai esperar o tempo definido para ir para a proxima cena
        yield return new WaitForSeconds(espera);

        //Chama a Cena
        SceneManager.LoadScene(nomeDoLevel);
        
    }
}
