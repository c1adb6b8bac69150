/*
 * Shows the player's coin total through an IntText, set from GameManager.Coin every frame. It
 * plays the sibling Particle_coin effect whenever changeCoinEvent fires.
 */
using UnityEngine;

public class PlayerCoin : MonoBehaviour
{
    private IntText coinText;
    private ParticleSystem coinParticle;


    // Use this for initialization
    void Start()
    {
        coinText = GetComponent<IntText>();
        coinText.changeSpeed = 1f;
        coinParticle = transform.parent.Find("Particle_coin").GetComponent<ParticleSystem>();
        GameManager.instance.changeCoinEvent.AddListener(() =>
        {
            coinParticle.Play();
        });
    }

    // Update is called once per frame
    void Update()
    {
        coinText.SetValue(GameManager.instance.Coin);
    }


}
