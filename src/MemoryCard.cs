/*
 * Handles one card of the memory grid: a click hides its back, reports the card to the
 * SceneController and rotates it about the Y axis, while Unreveal shows the back again and rotates
 * it the other way. The flip coroutine keeps isFaceUp and isAnimationProcessing in step with the
 * rotation, and the card's AudioSource plays a start clip on Start and a card clip on each reveal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MemoryCard : MonoBehaviour
{
    #region PUBLIC_MEMBERS
    public  GameObject  cardBackGO;
    #endregion

    #region PRIVATE_MEMBERS
    private Animator cardAnimation;


    [SerializeField]
    private GameObject cardBack;
    [SerializeField]
    private SceneController controller;
    
    private int _id;
    private const float FLIP_LIMIT_DEGREE = 180f;
    #endregion

    #region PUBLIC_MEMBERS
    public int id
    {
        get { return _id; }

    }

    public bool isFaceUp;

    //Definindo quantos frames o objeto vai se mover
    public int fps = 170;

    //Definindo a velocidade para girar o objeto (graus por segundos)
    public float rotateDegreePerSecond = 180f;

    private float waitTime;
    #endregion
    #region PUBLIC_SONGS
    //Vai ser para a musica quando desvira as cartas
    public AudioClip soundCard;

    //Musica do inicio do jogo
    public AudioClip soundStart;

    private AudioSource _audio;
    #endregion
    // Start is called before the first frame update
    void Start()
    {
        _audio = GetComponent<AudioSource>();
        StartCoroutine(PlaySoundStartCard());

        cardAnimation = cardBackGO.GetComponent<Animator>();

        // With fps at 170 this gives about 0.0059 seconds between rotation steps.
        waitTime = 1f / fps;
    }

    public void OnMouseUp()
    {
        cardAnimation.SetBool("pode_girar", false);
    }

    public void OnMouseDown()
    {
        // Only a card whose back is showing can be revealed, and only while the controller has no
        // second card pending.
        if (cardBack.activeSelf && controller.canReveal)
        {
            cardAnimation.SetBool("pode_girar", true);


            cardBack.SetActive(false);
            controller.CardRevealed(this);

            // The card is already registered with the controller at this point, so a click during
            // a running flip still counts but skips the rotation.
            if (isAnimationProcessing) return;
            StartCoroutine(flip());
            StartCoroutine(PlayCard());
        }
    }

    public void Unreveal()
    {
        cardBack.SetActive(true);
        StartCoroutine(flip());
    }

    [HideInInspector]
    public bool isAnimationProcessing;

    public void SetCard(int id, Sprite image)
    {
        _id = id;
        GetComponent<SpriteRenderer>().sprite = image;
    }
    #region ROTATE_CARD
    IEnumerator flip()
    {
        isAnimationProcessing = true;

        bool done = false;

        while (!done)
        {
            float degree = rotateDegreePerSecond * Time.deltaTime;
            if (isFaceUp) degree = -degree;
            transform.Rotate(new Vector3(0, degree, 0));


            // A face-up card turns backwards, so from y 1.5 a step of 3.6 gives 357.9, which
            // passes this check, is undone and ends the flip.
            if (FLIP_LIMIT_DEGREE < transform.eulerAngles.y)
            {
                transform.Rotate(new Vector3(0, -degree, 0));
                done = true;
            }


            yield return new WaitForSeconds(waitTime);
        }

        isFaceUp = !isFaceUp;
        isAnimationProcessing = false;
    }
    #endregion

    #region SOUNDS
    IEnumerator PlayCard()
    {
        _audio.clip = soundCard;
        _audio.Play();

        yield return new WaitForSeconds(_audio.clip.length);
    }

    IEnumerator PlaySoundStartCard()
    {
        _audio.clip = soundStart;
        _audio.Play();

        yield return new WaitForSeconds(_audio.clip.length);
    }
    #endregion

}
