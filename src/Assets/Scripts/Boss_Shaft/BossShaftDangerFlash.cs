/*
 * Fades three sprite renderers in, pulses them, and fades them out, driven by three exclusive
 * flags. Play starts a fade-in to staggered alphas, and when every renderer arrives, pulsing
 * begins. Stop hides the stripes at once and fades the renderers to zero. Restart snaps everything
 * hidden with no fade.
 */
using UnityEngine;

public class BossShaftDangerFlash : MonoBehaviour
{
    public GameObject stripes;
    public SpriteRenderer spRen;
    public SpriteRenderer spRen1;
    public SpriteRenderer spRen2;

    public float flashSpeed;
    public float minAlfa;

    private Color color;
    private Color color1;
    private Color color2;
    /// <summary>
    /// Per-renderer pulse direction, where true means alpha is rising. Play and Restart don't reset
    /// these, so pulsing resumes in whatever direction each flag holds.
    /// </summary>
    private bool plus;
    private bool plus1;
    private bool plus2;

    private bool play;
    private bool stopping;
    private bool starting;
    // Start is called before the first frame update
    void Start()
    {
        Restart();
    }

    public void Play()
    {
        // Ignored while already pulsing or fading in; during a fade-out, Play restarts the fade-in
        // from alpha 0.
        if (play || starting)
        {
            return;
        }
        stripes.SetActive(true);
        color = new Color(1, 1, 1, 0);
        color1 = new Color(1, 1, 1, 0);
        color2 = new Color(1, 1, 1, 0);
        spRen.color = color;
        spRen1.color = color1;
        spRen2.color = color2;
        starting = true;
        play = false;
        stopping = false;
    }

    public void Stop()
    {
        stripes.SetActive(false);
        play = false;
        stopping = true;
        starting = false;
    }

    void Starting()
    {
        // Different targets (1, 0.8, 0.6) make the three renderers enter pulsing at different
        // alphas, so they stay out of phase.
        bool done = LerpToStart(ref color, 1f);
        bool done1 = LerpToStart(ref color1, 0.8f);
        bool done2 = LerpToStart(ref color2, 0.6f);
        if (done && done1 && done2)
        {
            stopping = false;
            starting = false;
            play = true;
        }
        spRen.color = color;
        spRen1.color = color1;
        spRen2.color = color2;
    }

    /// <summary>
    /// Returns true on the frame alpha reaches _stop, clamped there. Example: flashSpeed 2 reaches
    /// 0.6 from 0 in 0.3 s.
    /// </summary>
    bool LerpToStart(ref Color _color, float _stop)
    {
        _color.a += flashSpeed * Time.deltaTime;
        if (_color.a >= _stop)
        {
            _color.a = _stop;
            return true;
        }
        return false;
    }

    public void Restart()
    {
        stripes.SetActive(false);
        color = new Color(1, 1, 1, 0);
        color1 = new Color(1, 1, 1, 0);
        color2 = new Color(1, 1, 1, 0);
        spRen.color = color;
        spRen1.color = color1;
        spRen2.color = color2;
        play = false;
        stopping = false;
        starting = false;
    }

    void Stopping()
    {
        bool done = LerpToStop(ref color);
        bool done1 = LerpToStop(ref color1);
        bool done2 = LerpToStop(ref color2);
        if (done && done1 && done2)
        {
            stopping = false;
        }
        spRen.color = color;
        spRen1.color = color1;
        spRen2.color = color2;
    }

    bool LerpToStop(ref Color _color)
    {
        _color.a -= flashSpeed * Time.deltaTime;
        if (_color.a <= 0)
        {
            _color.a = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Triangular pulse between minAlfa and 1. Example: flashSpeed 2 with minAlfa 0.2 takes 0.4 s
    /// per sweep, giving a 0.8 s period.
    /// </summary>
    void LerpColor(ref Color _color, ref bool _plus)
    {
        if (_plus)
        {
            _color.a += flashSpeed * Time.deltaTime;
            if (_color.a >= 1)
            {
                _color.a = 1;
                _plus = false;
            }
        }
        else
        {
            _color.a -= flashSpeed * Time.deltaTime;
            if (_color.a <= minAlfa)
            {
                _color.a = minAlfa;
                _plus = true;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Each flag is checked independently, but the methods here never leave more than one set.
        if (play)
        {
            LerpColor(ref color, ref plus);
            LerpColor(ref color1, ref plus1);
            LerpColor(ref color2, ref plus2);
            spRen.color = color;
            spRen1.color = color1;
            spRen2.color = color2;
        }
        if (stopping)
        {
            Stopping();
        }
        if (starting)
        {
            Starting();
        }
    }
}
