/*
 * Makes a towel react to what it touches, chosen by tag. Water is cleaned and the baby smiles,
 * hair is set to messy, soap objects are destroyed and dirt loses a quarter of its opacity. On
 * water contact a clip from clipsRandom plays, but only when no sound is already playing.
 */
using UnityEngine;

public class ManagerToalla : MonoBehaviour
{
    private AudioSource AS;
    /// <summary>
    /// Holds either a single Resources path, or a path prefix, a semicolon and comma-separated
    /// suffixes. For example, "x;1,2" loads x1 and x2 and plays one of them at random.
    /// </summary>
    public string clipsRandom;
    #region Monobehaviour
    void Awake()
    {
        AS = this.GetComponent<AudioSource>();
    }


    void OnCollisionEnter(Collision collision)
    {
        string tag = collision.gameObject.tag;

        switch (tag)
        {
            case "agua":
                {
                    ManagerAgua ma = collision.gameObject.GetComponent<ManagerAgua>();
                    ma.cleanAgua();
                    ma.animatorBebe.Play("bebe_sonrie");
                    if(!AS.isPlaying){
                        playSound(clipsRandom);
                    }

                    break;
                }
            case "pelo":
                {
                    ManagerPelo mpelo = collision.gameObject.GetComponent<ManagerPelo>();
                    mpelo.changePelo(ManagerPelo.PeloStates.Despeinado);
                    break;
                }
            case "jabon":
                {
                    Destroy(collision.gameObject);
                    break;
                }
            case "suciedad":
                {
                    ManagerSuciedad suciedad = collision.gameObject.GetComponent<ManagerSuciedad>();
                    suciedad.cleanSuciedad();
                    break;
                }
            default: break;
        }
    }

    void playSound(string path)
    {
        if (path.Contains(";"))
        {
            string stringAfter = path.Split(';')[1];
            path = path.Split(';')[0];


            int length = stringAfter.Split(',').Length;

            AudioClip[] myClips = new AudioClip[length];
            for (int i = 0; i < length; i++)
            {
                // Each suffix is appended directly to the prefix with no separator.
                myClips[i] = Resources.Load(path + stringAfter.Split(',')[i]) as AudioClip;
            }

            if (myClips.Length > 0)
            {
                // Random.Range with int bounds excludes the upper bound, so r is always a valid
                // index into myClips.
                int r = Random.Range(0, myClips.Length);
                AS.clip = myClips[r];
                AS.Play();
            }
        }

        else
        {
            AudioClip clip;
            clip = Resources.Load(path) as AudioClip;

            if (clip != null)
            {
                AS.clip = clip;
                AS.Play();
            }
        }
    }


    #endregion

}
