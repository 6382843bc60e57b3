/*
 * Plays snake sounds as its Animator, found on the first child, moves between four tracked states
 * of layer 0. One-shot flags make each sound fire once per entry: the flag of the entered state is
 * cleared and the other three are re-armed. Both crawl states share one clip, while idle and
 * attack each have their own. A click is accepted only while the snake is idle; it picks a random
 * animation id and fires "go".
 */
using UnityEngine;

public class Snake : Experience
{
    private int snakeIdle = Animator.StringToHash("Snake State.snake_idle");
    private int snakeBasicCrawl = Animator.StringToHash("Snake State.snake_basic_crawl");
    private int snakeFastCrawl = Animator.StringToHash("Snake State.snake_fast_crawl");
    private int snakeAttack = Animator.StringToHash("Snake State.snake_attack");
    private bool snakeInIdle = true;
    private bool snakeInBasicCrawl = true;
    private bool snakeInFastCrawl = true;
    private bool snakeInAttack = true;

    void Start()
    {
        // GetChild(0) throws if the object has no children, so the animated model must be the
        // first child.
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        // Only one branch runs per frame, tested in this order; a sound starts on the first frame
        // a state is seen with its flag still set.
        if (stateInfo.fullPathHash == snakeIdle && snakeInIdle)
        {
            Play("snake_hissing");
            snakeInIdle = false;
            snakeInAttack = true;
            snakeInFastCrawl = true;
            snakeInBasicCrawl = true;
        } 
        else if (stateInfo.fullPathHash == snakeBasicCrawl && snakeInBasicCrawl)
        {
            Play("snake_sound_1");
            snakeInBasicCrawl = false;
            snakeInIdle = true;
            snakeInFastCrawl = true;
            snakeInAttack = true;
        }
        else if (stateInfo.fullPathHash == snakeFastCrawl && snakeInFastCrawl)
        {
            Play("snake_sound_1");
            snakeInFastCrawl = false;
            snakeInIdle = true;
            snakeInBasicCrawl = true;
            snakeInAttack = true;
        } 
        else if (stateInfo.fullPathHash == snakeAttack && snakeInAttack)
        {
            Play("snake_sound_2");
            snakeInAttack = false;
            snakeInBasicCrawl = true;
            snakeInFastCrawl = true;
            snakeInIdle = true;
        }
    }

    void OnMouseDown()
    {
        if (stateInfo.fullPathHash == snakeIdle)
        {
            snakeInIdle = false;
            anim.SetInteger("id", GetRandomAnimation(3));
            anim.SetTrigger("go");
        }
    }

    private void SetAudioSource()
    {
        // A single source is added; all four sounds here go through Play by name.
        AddAudioSources(this.gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }

}
