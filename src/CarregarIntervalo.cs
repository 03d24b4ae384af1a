using UnityEngine;
using UnityEngine.SceneManagement;

public class CarregarIntervalo : MonoBehaviour
{
    //Vou mudar as minhas cenas de acordo com o nome delas no Build Settings
    public string irParaIntervalo;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Meant to be wired to a UI event; the name must match a scene listed in Build Settings.
    /// </summary>
    public void Intervalo()
    {
        SceneManager.LoadScene(irParaIntervalo);
    }
}
