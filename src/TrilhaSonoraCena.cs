using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts the AudioSource clip after a delay once the scene begins.
/// </summary>
public class TrilhaSonoraCena : MonoBehaviour
{
    //Vai ser para a musica quando inicia a cena
    private AudioSource _audio;

    // Start is called before the first frame update
    void Start()
    {
        //Musicas 
        _audio = GetComponent<AudioSource>();

        StartCoroutine(TocarMusica());
    }

    // Update is called once per frame
    void Update()
    {

    }

    public float tempoDeInicio = 1f;
    IEnumerator TocarMusica()
    {
        // Waits tempoDeInicio seconds, one by default, so the music starts after the scene is up.
        yield return new WaitForSeconds(tempoDeInicio);

        _audio.Play();

    }
}
