/*
 * Holds the game's static data tables. A lazily created shared instance loads JSON text resources
 * with LitJson into the skill, hero, fate, UI event and map tile tables. It also keeps a generic
 * store of Data records keyed by type and id. loadAllDatas must run before the getters are useful,
 * and until then they return null. Keyed lookups return null on a missing key instead of throwing.
 */
using UnityEngine;
using Nortadex.Map;
using LitJson;
using System.Collections.Generic;
using Com.Belveza.Sgyy.Fight;
using Nortadex.Hero;
using FateData = Com.Belveza.Sgyy.Fight.FateData;
using Data = Com.Belveza.Sgyy.Fight.Data;

namespace mmvc.manager
{
    public class DataManager
    {
        private Dictionary<string, MapData> uiEventDatas;
        private static DataManager m_instance;
        private Dictionary<string, SkillData> m_skillList;
        private Dictionary<string, HeroData> m_heroList;
        private List<FateData> m_fateList;
        private Dictionary<string, TiledData> mapTiledDatas;

        /// <summary>
        /// Two-level store: the outer key is the record's type and the inner key is its id.
        /// </summary>
        private Dictionary<System.Type, Dictionary<int, Data>> datas = new Dictionary<System.Type, Dictionary<int, Data>>();

        public DataManager()
        {

        }
        public static DataManager instance
        {
            get
            {
                // The instance is created on first access. The public constructor still allows
                // separate instances.
                if (m_instance == null)
                {
                    m_instance = new DataManager();
                }
                return m_instance;
            }
        }

        public MapData getUIEventData(string name)
        {
            if (uiEventDatas != null && uiEventDatas.ContainsKey(name))
            {
                return uiEventDatas[name];
            }
            else
            {
                return null;
            }
        }
        
        public Dictionary<string, SkillData> skillList
        {
            get { return m_skillList; }
        }
        public Dictionary<string, HeroData> heroList
        {
            get { return m_heroList; }
        }
        public List<FateData> fateList
        {
            get { return m_fateList; }
        }
        public TiledData getTiledData(string key){
            if (mapTiledDatas != null && mapTiledDatas.ContainsKey(key))
            {
                return mapTiledDatas[key];
            }
            return null;
        }
        /// <summary>
        /// 清除Tile资源 atlas
        /// </summary>
        public void clearTiledAtals()
        {
            // Requires MapAtalas to have been loaded, since mapTiledDatas is iterated without a
            // null check. Only the atlas references are dropped, and the tile entries stay.
            foreach (TiledData item in mapTiledDatas.Values)
            {
                item.atlas = null;
            }
        }
        public void addData(System.Type type, Data data)
        {
            Dictionary<int, Data> map = null;
            if (datas.ContainsKey(type))
            {
                map = datas[type];
            }
            else
            {
                map = new Dictionary<int, Data>();
                datas.Add(type, map);
            }
            // A second record with the same id under the same type makes Dictionary.Add throw.
            map.Add(data.id, data);
        }
        public Data getData(System.Type type, int id)
        {
            if (datas.ContainsKey(type))
            {
                Dictionary<int, Data> map = datas[type];
                if (map.ContainsKey(id))
                {
                    return map[id];
                }
            }
            return null;
        }

        public void loadInitFateJson(string str)
        {
            m_fateList = JsonMapper.ToObject<List<FateData>>(str);
        }
        private void loadInitSkillJson(string str)
        {
            m_skillList = JsonMapper.ToObject<Dictionary<string, SkillData>>(str);
        }
        private void loadHeros(string str)
        {
            m_heroList = JsonMapper.ToObject<Dictionary<string, HeroData>>(str);
        }
        public void loadAllDatas()
        {
            // Hero info is stored on the game manager only when one exists; otherwise that table
            // is skipped.
            GameManagerController gameManager = ManagerFinder.instance;
            if (gameManager != null)
            {
                string json = ResourceLoader.textLoad("TextData/hero");
                gameManager.heroInfoDict = JsonMapper.ToObject<Dictionary<string, HeroInfo>>(json);
            }

            string str = ResourceLoader.textLoad("TextData/uievent");
            // An empty or missing resource leaves the matching table unchanged, so on a first load
            // it stays null.
            if (!string.IsNullOrEmpty(str))
            {
                uiEventDatas = JsonMapper.ToObject<Dictionary<string, MapData>>(str);
            }


            // Runs after the UI events are parsed and before skills, fates and heroes.
            StaticData.initData();

            str = ResourceLoader.textLoad("TextData/skills");
            if (!string.IsNullOrEmpty(str))
            {
                // Skills, fates and heroes are stored on the shared instance, not on this object
                // if it was created separately.
                instance.loadInitSkillJson(str);
            }
            str = ResourceLoader.textLoad("TextData/fates");
            if (!string.IsNullOrEmpty(str))
            {
                instance.loadInitFateJson(str);
            }

            str = ResourceLoader.textLoad("TextData/heros");
            if (!string.IsNullOrEmpty(str))
            {
                instance.loadHeros(str);
            }

            str = ResourceLoader.textLoad("TextData/MapAtalas");
            if (!string.IsNullOrEmpty(str))
            {
                // Each tile entry is keyed by its key field, and a duplicate key throws. A
                // successful load replaces any earlier tile map.
                TiledData[] datas = JsonMapper.ToObject<TiledData[]>(str);
                mapTiledDatas = new Dictionary<string, TiledData>();
                foreach (TiledData item in datas)
                {
                    mapTiledDatas.Add(item.key, item);
                }
            }
        }
        
    }

}
