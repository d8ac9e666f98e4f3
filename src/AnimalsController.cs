/*
 * Keeps the scene's panda, monkey and elephant AnimalInFireStation references, set in the
 * inspector, and hands them out through a lazily found singleton so activities such as skip rope
 * and car washing can take an animal.
 */
using UnityEngine;

/// <summary>
/// 动物在消防站随机活动的管理类
/// </summary>
public class AnimalsController : MonoBehaviour
{
    /// <summary>
    /// 熊猫
    /// </summary>
    [SerializeField]
    AnimalInFireStation panda;

    /// <summary>
    /// 猴子
    /// </summary>
    [SerializeField]
    AnimalInFireStation monkey;

    /// <summary>
    /// 大象
    /// </summary>
    [SerializeField]
    AnimalInFireStation elephant;

    //单例模式
    private static AnimalsController instance = null;

    public static AnimalsController Instance
    {
        get
        {
            // The first access looks up the scene object named AnimalsController and caches its
            // component; if that object has none, it logs an error, returns null, and the next
            // access searches again.
            if (instance == null)
            {
                var animalsController = GameObject.Find("AnimalsController");
                instance = animalsController.GetComponent<AnimalsController>();
                if (instance == null)
                {
                    Debug.LogError("fatal error,can't find AnimalsController!!!");
                    return null;
                }
            }
            return instance;
        }
    }

    public AnimalInFireStation GetPanda()
    {
        return panda;
    }

    public AnimalInFireStation GetMonkey()
    {
        return monkey;
    }

    public AnimalInFireStation GetElephant()
    {
        return elephant;
    }
}
