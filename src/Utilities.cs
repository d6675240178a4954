/*
 * Application object kept across scene loads that forwards calls to SendEvent. UptateCoin wraps
 * the amount in ResourceArgs as "E_UpdateCoin". AddGameObject passes any event name and data
 * through unchanged.
 */
using UnityEngine;

public class Utilities : ApplicationBase<Utilities>
{

    void Start()
    {
        GameObject.DontDestroyOnLoad(gameObject);
    }

    public void UptateCoin(int num2)
    {
        ResourceArgs resourceArgs2 = new ResourceArgs();
        resourceArgs2.addNum = num2;
        SendEvent("E_UpdateCoin", resourceArgs2);
    }

    public void AddGameObject(string eventName, object data)
    {
        SendEvent(eventName, data);
    }
}
