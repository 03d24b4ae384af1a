using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds the 2 x 6 grid of shuffled pairs, checks each revealed pair, and tracks score and reserve
/// until a win or loss scene loads.
/// </summary>
public class SceneController : MonoBehaviour
{
    //Adicionando as cenas 
    public string proximaCena;
    /// <summary>
    /// Scene loaded when the reserve reaches zero.
    /// </summary>
    public string cenaParaPerda;

    [SerializeField]
    private MemoryCard originalCard;

    //Colocar as nossas imagens
    [SerializeField]
    private Sprite[] images;

    //Para mostrar o score na tela
    [SerializeField]
    private TextMesh scoreLabel;

    //Para mostrar a reserva
    public TextMesh textoReserva;

    /// <summary>
    /// These two fields hold the pair being checked; both are cleared when CheckMatch ends.
    /// </summary>
    private MemoryCard _firstRevealed;
    private MemoryCard _secondRevealed;

    public float tempoProximaCena = 2f;

    private int _score = 0;

    //Fazer a contagem dos acerto e ajudar a chamar os icones
    private int randomico;

    //Pra definir o player e seu respectivo animador;
    public GameObject normal;
    public GameObject venceu;
    public GameObject perdeu_1;
    public GameObject perdeu_2;
    private Animator animationNormal;
    private Animator animationVenceu;
    private Animator animationPerdeu_1;
    private Animator animationPerdeu_2;
    //Pra nota voante 
    public GameObject notaVoante;
    private Animator animationNotaVoante;

    //Objeto por cena
    public GameObject objectIcon_1;
    public GameObject textIcon_1;
    public GameObject objectIcon_2;
    public GameObject textIcon_2;
    public GameObject objectIcon_3;
    public GameObject textIcon_3;
    public GameObject objectIcon_4;
    public GameObject textIcon_4;
    public GameObject objectIcon_5;
    public GameObject textIcon_5;
    public GameObject objectIcon_6;
    public GameObject textIcon_6;

    //Respectivo animador por cena
    private Animator animationIcon_1;
    private Animator animationText_1;
    private Animator animationIcon_2;
    private Animator animationText_2;
    private Animator animationIcon_3;
    private Animator animationText_3;
    private Animator animationIcon_4;
    private Animator animationText_4;
    private Animator animationIcon_5;
    private Animator animationText_5;
    private Animator animationIcon_6;
    private Animator animationText_6;

    //Mostrar os sprites - Sprite é tipo os nossos icones que aparecem na tela
    public GameObject spritePerg_1;
    public GameObject spriteResp_1;

    public GameObject spritePerg_2;
    public GameObject spriteResp_2;

    public GameObject spritePerg_3;
    public GameObject spriteResp_3;

    public GameObject spritePerg_4;
    public GameObject spriteResp_4;

    public GameObject spritePerg_5;
    public GameObject spriteResp_5;

    public GameObject spritePerg_6;
    public GameObject spriteResp_6;

    //Para saber pra onde qual objeto ta vinculada as cartas
    public Transform objectFather;

    //A duração do WaitForSeconds - aguarde de segundos
    //Vai ser a troca de sprite maior
    public float waitTime = 1.6f;
    //vai ser para a da troca de imagem na caixa de texto
    public float waitText = 1.7f;

    //Vai esperar um tempo para sair para a proxima cena
    public float tempoParaSair = 2f;

    //Os grids das cartas
    public const int gridRows = 2;
    public const int gridCols = 6;

    public const float offsetX = 1.4f;
    public const float offsetY = 1.7f;

    //Para definir a reserva do jogador
    int reserva = 500;

    //Para as musicas - 
    public AudioClip soundLose;

    public AudioClip soundInvestment;

    private AudioSource _audio;

    /// <summary>
    /// The loss check runs every frame; the win coroutine starts once for each match, in CheckMatch.
    /// </summary>
    private void Update()
    {
        //Chamando o metodo 
        AlternarPersonagemPerdedor();
    }

    //Tem que ser sempre Awake pra ser na hora e não ter problema no animador
    void Awake()
    {
        //Animador da nota voante
        animationNotaVoante = notaVoante.GetComponent<Animator>();

        //Respectivo animador por cena do personagem
        animationVenceu = venceu.GetComponent<Animator>();

        animationPerdeu_1 = perdeu_1.GetComponent<Animator>();

        animationPerdeu_2 = perdeu_2.GetComponent<Animator>();

        //Respectivo animador por cada icone
        animationIcon_1 = objectIcon_1.GetComponent<Animator>();
        animationText_1 = textIcon_1.GetComponent<Animator>();

        animationIcon_2 = objectIcon_2.GetComponent<Animator>();
        animationText_2 = textIcon_2.GetComponent<Animator>();

        animationIcon_3 = objectIcon_3.GetComponent<Animator>();
        animationText_3 = textIcon_3.GetComponent<Animator>();

        animationIcon_4 = objectIcon_4.GetComponent<Animator>();
        animationText_4 = textIcon_4.GetComponent<Animator>();

        animationIcon_5 = objectIcon_5.GetComponent<Animator>();
        animationText_5 = textIcon_5.GetComponent<Animator>();

        animationIcon_6 = objectIcon_6.GetComponent<Animator>();
        animationText_6 = textIcon_6.GetComponent<Animator>();
    }
    // Start is called before the first frame update
    void Start()
    {
        //Selecionando a animação do personagem
        randomico = Random.Range(1, 4);

        //Audio 
        _audio = GetComponent<AudioSource>();

        //Chama a o objeto em questão
        originalCard.gameObject.SetActive(true);

        //Criando cartas por pares
        Vector3 startPos = originalCard.transform.position;

        // Six ids, each twice, giving twelve cards for the 2 x 6 grid; images needs at least six
        // sprites.
        int[] numbers = { 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 5 };

        numbers = ShuffleArray(numbers);

        //Criar as i-esimas coluna
        for (int i = 0; i < gridCols; i++)
        {
            //Faz no máximo duas inserções
            for (int j = 0; j < gridRows; j++)
            {
                //Variavel de instancia card
                MemoryCard card;

                // The first cell reuses the scene card instead of cloning it, so twelve cards
                // exist in total.
                if (i == 0 && j == 0)
                {
                    card = originalCard;
                }
                else
                {
                    //Instanciar uma carta = original Card
                    //vai chamar as de baixo ao lado
                    card = Instantiate(originalCard);

                    // Se eu instanciar os objetos em outros objetos... Eu crio uma "arvore" de objetos,
                    // facilitando a captura de outros componentes do mesmo jogo e
                    // também organizando a poluição de lixo na hierarquia padrão 
                    // do jogo que no caso é a própria cena 
                    card.transform.parent = objectFather.transform;
                }

                //Devo pegar o numero atual
                int index = j * gridCols + i;
                int id = numbers[index];
                card.SetCard(id, images[id]);

                float posX = offsetX * i + startPos.x;
                // Rows go downward from the original card; row 1 sits 1.7 units below it.
                float posY = -(offsetY * j) + startPos.y;

                card.transform.position = new Vector3(posX, posY, startPos.z);
            }
        }
    }

    #region PLAY_CHARACTER
    void AlternarPersonagemPerdedor()
    {
        // Only exactly zero counts; the reserve drops by 50 from 500, so it reaches zero after ten
        // mismatches.
        if (reserva == 0)
        {
            // Random.Range(1, 4) gives 1 to 3, so loser 2 shows two times in three and loser 1 one
            // time in three.
            if (randomico == 3 || randomico == 1)
            {
                normal.SetActive(false);
                perdeu_2.SetActive(true);

                animationPerdeu_2.Play("Perdedor_2");
            }

            if (randomico == 2)
            {
                normal.SetActive(false);
                perdeu_1.SetActive(true);

                animationPerdeu_1.Play("Perdedor_1");
            }

        }
    }

    IEnumerator PersonagemVencedor()
    {
        // Six matches means all pairs are found; the scene loads tempoProximaCena seconds later.
        if (_score == 6)
        {
            normal.SetActive(false);
            venceu.SetActive(true);

            animationVenceu.Play("Vencedor");

            yield return new WaitForSeconds(tempoProximaCena);
            SceneManager.LoadScene(proximaCena);
        }
    }
    #endregion
    #region SHUFFLE_CARDS
    /// <summary>
    /// Fisher-Yates shuffle on a copy; each position swaps with a random one from i to the end, so
    /// the input is left unchanged.
    /// </summary>
    private int[] ShuffleArray(int[] numbers)
    {
        //Esse metodo vai randomizar os números nas cartas 
        int[] newArray = numbers.Clone() as int[];

        for (int i = 0; i < newArray.Length; i++)
        {
            int tmp = newArray[i];
            int r = Random.Range(i, newArray.Length);
            newArray[i] = newArray[r];
            newArray[r] = tmp;
        }

        return newArray;
    }
    #endregion

    //Pode selecionar as cartas 
    public bool canReveal
    {
        // While a second card is held, no other card can be revealed until CheckMatch clears the
        // pair.
        get { return _secondRevealed == null; }
    }

    #region CHECK_MATCH
    public void CardRevealed(MemoryCard card)
    {
        if (_firstRevealed == null)
        {
            _firstRevealed = card;
        }
        else
        {
            _secondRevealed = card;
            // The check runs as a coroutine so the mismatch delay keeps both cards visible before
            // hiding them.
            StartCoroutine(CheckMatch());
        }
    }

    //Metodos para checar se dois cards tem o mesmo id
    IEnumerator CheckMatch()
    {
        // Cards match by id only, so the two picks are equal when they share a sprite index.
        if (_firstRevealed.id == _secondRevealed.id)
        {
            // The score picks which icon and text step plays; each step shows its answer sprite,
            // then after waitText moves to the next question.
            _score++;

            //Chama a coroutine - animação do personagem vencedor
            StartCoroutine(PersonagemVencedor());

            //primeiro icone + valor

            if (_score == 1)
            {
                spritePerg_1.SetActive(false);
                spriteResp_1.SetActive(true);

                yield return new WaitForSeconds(waitText);
                spriteResp_1.SetActive(false);
                spritePerg_2.SetActive(true);

                animationIcon_1.Play("Colorido");
                yield return new WaitForSeconds(waitTime);
                // Value text starts waitTime seconds after the icon, so one match takes about 1.7
                // + 1.6 = 3.3 s before the pair clears.
                animationText_1.Play("Valor_1");

                _audio.clip = soundInvestment;
                _audio.Play();
            }

            if (_score == 2)
            {
                spritePerg_2.SetActive(false);
                spriteResp_2.SetActive(true);

                yield return new WaitForSeconds(waitText);
                spriteResp_2.SetActive(false);
                spritePerg_3.SetActive(true);

                animationIcon_2.Play("Colorido");
                yield return new WaitForSeconds(waitTime);
                animationText_2.Play("Valor_2");

                _audio.clip = soundInvestment;
                _audio.Play();
            }

            if (_score == 3)
            {
                spritePerg_3.SetActive(false);
                spriteResp_3.SetActive(true);

                yield return new WaitForSeconds(waitText);
                spriteResp_3.SetActive(false);
                spritePerg_4.SetActive(true);

                animationIcon_3.Play("Colorido");
                yield return new WaitForSeconds(waitTime);
                animationText_3.Play("Valor_3");

                _audio.clip = soundInvestment;
                _audio.Play();
            }

            if (_score == 4)
            {
                spritePerg_4.SetActive(false);
                spriteResp_4.SetActive(true);

                yield return new WaitForSeconds(waitText);
                spriteResp_4.SetActive(false);
                spritePerg_5.SetActive(true);

                animationIcon_4.Play("Colorido");
                yield return new WaitForSeconds(waitTime);
                animationText_4.Play("Valor_4");

                _audio.clip = soundInvestment;
                _audio.Play();
            }

            if (_score == 5)
            {
                spritePerg_5.SetActive(false);
                spriteResp_5.SetActive(true);

                yield return new WaitForSeconds(waitText);
                spriteResp_5.SetActive(false);
                spritePerg_6.SetActive(true);

                animationIcon_5.Play("Colorido");
                yield return new WaitForSeconds(waitTime);
                animationText_5.Play("Valor_5");

                _audio.clip = soundInvestment;
                _audio.Play();
            }

            if (_score == 6)
            {
                spritePerg_6.SetActive(false);
                spriteResp_6.SetActive(true);

                yield return new WaitForSeconds(waitText);
                // No next question follows the sixth answer.
                spriteResp_6.SetActive(false);

                animationIcon_6.Play("Colorido");
                yield return new WaitForSeconds(waitTime);
                animationText_6.Play("Valor_6");

                _audio.clip = soundInvestment;
                _audio.Play();
            }


            //Pegando os id das cartas e printando no console
            if (_firstRevealed.id == 0)
            {
                print("Carta da lua");
            }

            if (_firstRevealed.id == 1)
            {
                print("Carta diamante");
            }

            if (_firstRevealed.id == 2)
            {
                print("Carta diamante modificado");
            }

            if (_firstRevealed.id == 3)
            {
                print("Carta coração");
                print("Carta diamante");
            }

            if (_firstRevealed.id == 4)
            {
                print("Carta coração modificado");
                print("Carta diamante");
            }

            if (_firstRevealed.id == 5)
            {
                print("Carta quadrado modificado");
                print("Carta diamante");
            }

            // This label updates only after the match animations finish, because the yields above
            // come first.
            scoreLabel.text = "Score: " + _score;
        }
        //Resetando na coroutine 
        else
        {
            // Both cards stay face up waitTime seconds before their backs return.
            yield return new WaitForSeconds(waitTime);

            _firstRevealed.Unreveal();
            _secondRevealed.Unreveal();

            StartCoroutine(PlayFlipBack());

            // Each mismatch costs 50; from 500 the values go 450, 400, and so on down to 0.
            reserva = reserva - 50;

            animationNotaVoante.Play("Nota_de_Asas");

            //No texto que aparece na cena de jogo a reserva
            if (reserva > 0)
            {
                textoReserva.text = "Reserva R$: " + reserva;
            }

            //Fazendo o personagem perder 
            if (reserva == 0)
            {
                //Colacar esse zero na posição que eu quero no texto
                reserva = 0;

                textoReserva.text = "Reserva R$ " + 0;

                // The pair stays held during this wait, so no further cards can be revealed before
                // the loss scene loads.
                yield return new WaitForSeconds(tempoParaSair);
                SceneManager.LoadScene(cenaParaPerda);
            }

            print("Sua reserva está em: " + reserva);
        }

        // Clearing both makes canReveal true again for the next pair.
        _firstRevealed = null;
        _secondRevealed = null;
    }
    #endregion
    #region SOUND_EFFECT
    //Coroutine do som e som das cartinhas se desvirarem
    IEnumerator PlayFlipBack()
    {
        _audio.clip = soundLose;
        _audio.Play();

        yield return new WaitForSeconds(_audio.clip.length);
    }
    #endregion
}
