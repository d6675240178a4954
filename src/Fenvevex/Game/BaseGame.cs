/*
 * Provides lazily created singletons, one per type, and a shared list of message receivers.
 * BaseGame<T>.Instance creates T on first access and stores it. If T implements BaseMsg, it is
 * also appended to BaseGame.MsgSingle. Either SendMsg then passes a key and an optional entity to
 * every registered receiver, in the order they were registered. The non-generic BaseGame also
 * carries the database file path, which SQLData reads through BaseGame<BaseGame>.Instance.
 */
using Fenvevex.Game.Entity;
using Fenvevex.Game.Msg;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Fenvevex.Game
{
    public abstract class BaseGame<T>
    {
        /// <summary>
        /// Static fields of a generic class are separate for each T, so Instance stores only one
        /// key here: typeof(T).FullName.
        /// </summary>
        public static Dictionary<string, T> Singles = new Dictionary<string, T>();
        protected BaseGame()
        {
        }

        public static T Instance
        {
            get
            {
                Type type = typeof(T);
                if (!Singles.ContainsKey(type.FullName))
                {
                    // Activator.CreateInstance requires T to have a public parameterless
                    // constructor.
                    T obj = Activator.CreateInstance<T>();
                    Singles.Add(type.FullName, obj);
                    if (obj is BaseMsg)
                    {

                        BaseGame.MsgSingle.Add((BaseMsg)(object)obj);
                    }

                }
                return Singles[type.FullName];
            }
            set
            {

            }
        }
        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="msgKey"></param>
        /// <param name="entity"></param>
        public void SendMsg(string msgKey, MsgEntity entity = null)
        {
            for (int i = 0; i < BaseGame.MsgSingle.Count; i++)
            {
                BaseGame.MsgSingle[i].ResMsg(msgKey, entity);
            }
        }
    }


    /// <summary>
    /// 基础类(非单例模式)
    /// </summary>
    public class BaseGame
    {
        /// <summary>
        /// Stays null until DbPath or Path is assigned, even though dbPath has a default. SQLData
        /// puts this value into its connection string, so set one of them before any query.
        /// </summary>
        private string path;

        private string dbPath = "idlesHero.db";
        public BaseGame()
        {

        }
        public string DbPath
        {
            get
            {
                return dbPath;
            }
            set
            {
                dbPath = value;
                // Resolves the file name under Application.persistentDataPath, so the default name
                // ends up as a file in the app's persistent data folder.
                path = System.IO.Path.Combine(Application.persistentDataPath, dbPath);
            }
        }



        public string Path
        {
            get
            {
                return this.path;
            }
            set
            {
                this.path = value;
            }
        }

        public static List<BaseMsg> MsgSingle = new List<BaseMsg>();

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="msgKey"></param>
        /// <param name="entity"></param>
        public void SendMsg(string msgKey, MsgEntity entity = null)
        {
            for (int i = 0; i < MsgSingle.Count; i++)
            {
                MsgSingle[i].ResMsg(msgKey, entity);

            }
        }
    }
}
