/*
 * Shows and hides status-effect particle systems on a hero, chosen by an integer code.
 * PlayBuffAnim maps codes 1 to 11 onto the eleven ParticleSystem fields, activating each effect's
 * GameObject before playing it, and StopBuffAnim reverses this for codes 2 to 10. InitHeroPic and
 * StopAll both hide and stop every effect, which returns the component to its idle state. Code 1
 * is the only effect that ends by itself, through the Stop coroutine two seconds after it starts.
 */
using UnityEngine;
using System.Collections;

public class HeroBuffAnim : MonoBehaviour
{
    /// <summary>
    /// InitHeroPic and StopAll use every one of these fields without a null check, so all eleven
    /// must be assigned in the inspector before either is called.
    /// </summary>
    public ParticleSystem juqiObj;//聚气
    public ParticleSystem huihu;//恢复
    public ParticleSystem ice;//冰冻
    public ParticleSystem jinmo;//禁魔
    public ParticleSystem shihu;//石化
    public ParticleSystem xuanyun;//眩晕
    public ParticleSystem zhongdu;//中毒
    public ParticleSystem power;//战意（威武）
    public ParticleSystem ranshao;//燃烧
    public ParticleSystem liuxue;//流血
    public ParticleSystem miss;
    /// <summary>
    /// Leaves all eleven effects inactive and stopped, the same end state that StopAll produces.
    /// </summary>
    public void InitHeroPic(string pic)
    {
        juqiObj.gameObject.SetActive(false);
        juqiObj.Stop();
        huihu.gameObject.SetActive(false);
        huihu.Stop();
        ice.gameObject.SetActive(false);
        ice.Stop();
        jinmo.gameObject.SetActive(false);
        jinmo.Stop();
        shihu.gameObject.SetActive(false);
        shihu.Stop();
        xuanyun.gameObject.SetActive(false);
        xuanyun.Stop();
        zhongdu.gameObject.SetActive(false);
        zhongdu.Stop();
        power.gameObject.SetActive(false);
        power.Stop();
        ranshao.gameObject.SetActive(false);
        ranshao.Stop();
        liuxue.gameObject.SetActive(false);
        liuxue.Stop();
        miss.gameObject.SetActive(false);
        miss.Stop();

    }
    /// <summary>
    /// Codes outside 1 to 11 match no branch and change nothing. Each branch activates the
    /// GameObject first, because a particle system does not emit while its object is inactive.
    /// </summary>
    public void PlayBuffAnim(int type)
    {
        if(type == 1)
        {
            juqiObj.gameObject.SetActive(true);
            juqiObj.Play();
            // Each call starts its own two-second timer. If code 1 is played again within two
            // seconds, the earlier timer still hides the effect when it expires.
            StartCoroutine(Stop());
        }
        else if (type == 2)
        {
            huihu.gameObject.SetActive(true);
            // Recovery, poison (7) and miss (11) restart from the beginning on every call. The
            // lasting statuses (3 to 6 and 8 to 10) only start when idle, so reapplying them does
            // not reset an effect that is already running.
            if(huihu.isPlaying)
            {
                huihu.Stop();
            }
            huihu.Play();
        }
        else if (type == 3)
        {
            ice.gameObject.SetActive(true);
            if(!ice.isPlaying)
            {
                ice.Play();
            }
        }
        else if (type == 4)
        {
            jinmo.gameObject.SetActive(true);
            if (!jinmo.isPlaying)
            {
                jinmo.Play();
            }
        }
        else if (type == 5)
        {
            shihu.gameObject.SetActive(true);
            if (!shihu.isPlaying)
            {
                shihu.Play();
            }
        }
        else if (type == 6)
        {
            xuanyun.gameObject.SetActive(true);
            if (!xuanyun.isPlaying)
            {
                xuanyun.Play();
            }
        }
        else if (type == 7)
        {
            zhongdu.gameObject.SetActive(true);
            if (zhongdu.isPlaying)
            {
                zhongdu.Stop();
            }
            zhongdu.Play();
        }
        else if (type == 8)
        {
            power.gameObject.SetActive(true);
            if (!power.isPlaying)
            {
                power.Play();
            }
        }
        else if (type == 9)
        {
            ranshao.gameObject.SetActive(true);
            if (!ranshao.isPlaying)
            {
                ranshao.Play();
            }
        }
        else if (type == 10)
        {
            liuxue.gameObject.SetActive(true);
            if (!liuxue.isPlaying)
            {
                liuxue.Play();
            }
        }
        else if (type == 11)
        {
            miss.gameObject.SetActive(true);
            if (miss != null && miss.isPlaying)
            {
                miss.Stop();
            }
            if(miss != null)
            {
                miss.Play();
            }            
        }
    }

    /// <summary>
    /// Only codes 2 to 10 are handled. Code 1 ends through the Stop coroutine, code 11 ends only
    /// through StopAll or InitHeroPic, and any other value does nothing.
    /// </summary>
    public void StopBuffAnim(int type)
    {
        if (type == 2)
        {
            huihu.gameObject.SetActive(false);
            huihu.Stop();
        }
        else if (type == 3)
        {
            ice.gameObject.SetActive(false);
            ice.Stop();
        }
        else if (type == 4)
        {
            jinmo.gameObject.SetActive(false);
            jinmo.Stop();
        }
        else if (type == 5)
        {
            shihu.gameObject.SetActive(false);
            shihu.Stop();
        }
        else if (type == 6)
        {
            xuanyun.gameObject.SetActive(false);
            xuanyun.Stop();
        }
        else if (type == 7)
        {
            zhongdu.gameObject.SetActive(false);
            zhongdu.Stop();
        }
        else if (type == 8)
        {
            power.gameObject.SetActive(false);
            power.Stop();
        }
        else if (type == 9)
        {
            ranshao.gameObject.SetActive(false);
            ranshao.Stop();
        }
        else if (type == 10)
        {
            liuxue.gameObject.SetActive(false);
            liuxue.Stop();
        }
       
    }

    /// <summary>
    /// Clears every effect at once, including codes 1 and 11, which StopBuffAnim does not reach.
    /// </summary>
    public void StopAll()
    {
        juqiObj.gameObject.SetActive(false);
        juqiObj.Stop();
        huihu.gameObject.SetActive(false);
        huihu.Stop();
        ice.gameObject.SetActive(false);
        ice.Stop();
        jinmo.gameObject.SetActive(false);
        jinmo.Stop();
        shihu.gameObject.SetActive(false);
        shihu.Stop();
        xuanyun.gameObject.SetActive(false);
        xuanyun.Stop();
        zhongdu.gameObject.SetActive(false);
        zhongdu.Stop();
        power.gameObject.SetActive(false);
        power.Stop();
        ranshao.gameObject.SetActive(false);
        ranshao.Stop();
        liuxue.gameObject.SetActive(false);
        liuxue.Stop();
        miss.gameObject.SetActive(false);
        miss.Stop();
    }
    /// <summary>
    /// Timer for code 1: after two seconds of scaled game time it stops and hides only that effect
    /// and leaves any other playing codes untouched.
    /// </summary>
    IEnumerator Stop()
    {
        yield return new WaitForSeconds(2.0f);
        juqiObj.Stop();
        juqiObj.gameObject.SetActive(false);
        StopCoroutine(Stop());
    }


}
