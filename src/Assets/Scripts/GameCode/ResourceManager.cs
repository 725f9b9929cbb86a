/*
 * Fills NGUI sprites and textures from Resources paths, hands back loaded textures and atlases,
 * reports a resource sync that finishes immediately, and loads bundled config tables into a new
 * CacheData over several frames. syncCache starts the loadCache coroutine. loadCache clears
 * hasCache, then loads every table, builds the cache, publishes it, and sets hasCache. Callers can
 * watch hasCache or the progress callback to know when Cache is ready.
 */
using System;
using System.Collections;
using System.Reflection;
using LitJson;
using UnityEngine;

/// <summary>
/// 资源管理: 图标、贴图、图集与配置缓存
/// </summary>
public class ResourceManager : UnitySingleton<ResourceManager> {
    /// <summary>
    /// 配置缓存是否已加载
    /// </summary>
    public bool hasCache;

    /// <summary>
    /// 检查资源更新: 资源随包发布, 没有要下载的
    /// </summary>
    public void syncResource(UILabel infoTxt, Action<int> progress) {
        // Shows the localized message and reports 100 at once; nothing is downloaded here.
        infoTxt.text = Manager.Language.GetString("ResourceManager.syncResource");
        progress(100);
    }

    /// <summary>
    /// 加载随包发布的配置表(Resources/cache/表名)到配置缓存
    /// </summary>
    public void syncCache(UILabel tipTxt, Action<int> progress) {
        StartCoroutine(loadCache(tipTxt, progress));
    }

    private IEnumerator loadCache(UILabel tipTxt, Action<int> progress) {
        // Cleared at the start, so anything polling hasCache waits while a reload runs.
        hasCache = false;
        CacheData cache = new CacheData();
        // Each public JsonData property declared directly on CacheData names one table; properties
        // inherited from base types are excluded.
        PropertyInfo[] segments = Array.FindAll(typeof(CacheData).GetProperties(), p => p.PropertyType == typeof(JsonData) && p.DeclaringType == typeof(CacheData));
        for (int i = 0; i < segments.Length; i++) {
            TextAsset table = Resources.Load("cache/" + segments[i].Name) as TextAsset;
            // 没有随包发布的表为空表
            cache.setSegment(segments[i].Name, table != null ? table.bytes : System.Text.Encoding.UTF8.GetBytes("[]"));
            // Yields a frame and reports progress every 20 tables, at i = 0, 20, 40 and so on.
            // With 45 tables, the reports are 0, 44 and 88.
            if (i % 20 == 0) {
                tipTxt.text = string.Format(Manager.Language.GetString("ResourceManager.syncCache"), i * 100 / segments.Length);
                progress(i * 100 / segments.Length);
                yield return null;
            }
        }
        // Cache is replaced only after InitCache returns, so readers never get the new cache
        // before it is initialized.
        cache.Data = Data;
        cache.InitCache();
        Cache = cache;
        hasCache = true;
        // Sent even when the last periodic report was lower, so listeners always see completion.
        progress(100);
    }

    private static void showSprite(UISprite sprite, string name, bool pixelPerfect) {
        // A null sprite is ignored rather than throwing.
        if (sprite == null) {
            return;
        }
        sprite.spriteName = name;
        if (pixelPerfect) {
            // Resizes the widget to the sprite's native pixel size.
            sprite.MakePixelPerfect();
        }
    }

    private static void showTexture(UITexture texture, string path) {
        if (texture != null) {
            // Resources.Load returns null for a missing path, which clears the texture.
            texture.mainTexture = Resources.Load<Texture>(path);
        }
    }

    public void showItemIcon(UISprite icon, string name, bool pixelPerfect = false) {
        showSprite(icon, name, pixelPerfect);
    }

    public void showItemIcon(UISprite icon, ItemInfo info, bool pixelPerfect = false) {
        showSprite(icon, info.baseInfo.icon, pixelPerfect);
    }

    public void showHeadIcon(UISprite icon, string name, bool pixelPerfect = false) {
        showSprite(icon, name, pixelPerfect);
    }

    public void showSkillIcon(UISprite icon, string name, bool pixelPerfect = false) {
        showSprite(icon, name, pixelPerfect);
    }

    /// <summary>
    /// 播放技能特效序列帧
    /// </summary>
    public void showSkillEffect(UISpriteAnimation effect, string name, bool loop = false) {
        effect.namePrefix = name;
        effect.loop = loop;
        // Rewinds first so a replay starts from the first frame.
        effect.ResetToBeginning();
        effect.Play();
    }

    public void showGemIcon(UITexture icon, string name) {
        showTexture(icon, "Textures/Gem/" + name);
    }

    public void showUIbgTexture(UITexture texture, string name) {
        showTexture(texture, "Textures/UIBg/" + name);
    }

    public void showWorldWarTexture(UITexture texture, string name) {
        showTexture(texture, "Textures/WorldWar/" + name);
    }

    public void showMapTexture(UITexture texture, string name) {
        showTexture(texture, "Textures/Map/" + name);
    }

    public void showLoginTexture(UITexture texture, string name) {
        showTexture(texture, "Textures/Login/" + name);
    }

    public Texture getUIBg(string name) {
        return Resources.Load<Texture>("Textures/UIBg/" + name);
    }

    public Texture2D getLeagueBg(string name) {
        return Resources.Load<Texture2D>("Textures/League/" + name);
    }

    public Texture getLeagueEventBg(string name) {
        return Resources.Load<Texture>("Textures/LeagueEvent/" + name);
    }

    public Texture getLogin(string name) {
        return Resources.Load<Texture>("Textures/Login/" + name);
    }

    public UIAtlas getAvatar(string name) {
        GameObject go = Resources.Load<GameObject>("Avatar/" + name);
        // Null when the avatar prefab is missing.
        return go == null ? null : go.GetComponent<UIAtlas>();
    }

    /// <summary>
    /// 世界地图的格子数据
    /// </summary>
    public byte[] LoadMapFromLocal() {
        TextAsset asset = Resources.Load("Map/worldmap") as TextAsset;
        // When the map asset is missing, returns a zero-filled buffer of 1000*1000 bytes instead
        // of null.
        return asset == null ? new byte[1000 * 1000] : asset.bytes;
    }
}
