/*
 * Loads every sprite under the Resources path "Atlas/ui_role" when the singleton wakes and keys
 * them by sprite name for lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class Atlas : Singleton<Atlas>
{
    string path = "Atlas/";
    public Dictionary<string, Sprite> m_roles = new Dictionary<string, Sprite>();

    public Atlas()
    {

    }

    protected override void Awake()
    {
        base.Awake();

        Sprite[] UIRole = Resources.LoadAll<Sprite>(path + "ui_role");

        for (int i = 0; i < UIRole.Length; ++i)
        {
            // Dictionary.Add throws on a duplicate key, so two sprites with the same name would
            // stop the loop.
            m_roles.Add(UIRole[i].name, UIRole[i]);
        }
    }

    /// <summary>
    /// Returns the same dictionary as the public field m_roles.
    /// </summary>
    public Dictionary<string, Sprite> UIRolesSprites
    {
        get { return m_roles; }
    }
}
