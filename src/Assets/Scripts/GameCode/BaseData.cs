/*
 * Serves as the base for data objects that are filled from server JSON by reflection and watched
 * by UI callbacks. initData passes every key of a JSON object to update. update writes the public
 * property or field of the same name after converting the value, then calls each callback bound to
 * that key. bind registers a callback per key and can call it at once with the current value. The
 * UILabel overload wraps the label in a callback and remembers it so unbind can find it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using LitJson;

/// <summary>
/// 数据基类: 由服务器数据赋值, 属性变化时通知绑定的界面
/// </summary>
public class BaseData {
    public delegate void UpdateCallback(object value);

    public static CacheData Cache;

    public static DataManager Data {
        get { return UnitySingleton<DataManager>.Instance; }
    }

    /// <summary>
    /// 已收到服务器数据
    /// </summary>
    public bool Init;

    private readonly Hashtable callbacks = new Hashtable();
    private readonly Hashtable labels = new Hashtable();

    /// <summary>
    /// 用服务器数据的同名字段赋值
    /// </summary>
    public void initData(JsonData json) {
        // Input that is not an object, such as an array or null, leaves both the data and Init
        // untouched.
        if (json == null || !json.IsObject) {
            return;
        }
        foreach (string key in json.Keys) {
            update(key, json[key]);
        }
        Init = true;
    }

    /// <summary>
    /// 修改一个属性并通知绑定者
    /// </summary>
    public void update(string key, object value) {
        Type type = GetType();
        PropertyInfo property = type.GetProperty(key);
        FieldInfo field = property == null ? type.GetField(key) : null;
        Type memberType = property != null ? property.PropertyType : field != null ? field.FieldType : null;
        // Keys with no matching member, or that name a read-only property, are not stored. Their
        // callbacks still run, with the raw value.
        if (memberType != null && (property == null || property.CanWrite)) {
            object converted = convert(value, memberType);
            if (property != null) {
                property.SetValue(this, converted, null);
            } else {
                field.SetValue(this, converted);
            }
            value = converted;
        }
        ArrayList list = (ArrayList) callbacks[key];
        if (list != null) {
            // Iterates over a copy so a callback can bind or unbind while the callbacks are being
            // notified.
            foreach (UpdateCallback callback in list.ToArray()) {
                callback(value);
            }
        }
    }

    private static object convert(object value, Type type) {
        JsonData json = value as JsonData;
        if (json == null) {
            // A plain value that already fits is kept. Any other plain value goes through
            // Convert.ChangeType; for example, a long 5 passed for an int field becomes int 5.
            return value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
        }
        if (type == typeof(JsonData) || type == typeof(object)) {
            return json;
        }
        // Any other target type is filled by turning the JSON back into text and calling the
        // generic JsonMapper.ToObject for that type.
        MethodInfo toObject = typeof(JsonMapper).GetMethod("ToObject", 1, new[] { typeof(string) }).MakeGenericMethod(type);
        return toObject.Invoke(null, new object[] { json.ToJson() });
    }

    public void bind(string key, UpdateCallback callback, bool callNow = true) {
        ArrayList list = (ArrayList) callbacks[key];
        if (list == null) {
            list = new ArrayList();
            callbacks[key] = list;
        }
        list.Add(callback);
        if (callNow) {
            PropertyInfo property = GetType().GetProperty(key);
            FieldInfo field = property == null ? GetType().GetField(key) : null;
            callback(property != null ? property.GetValue(this, null) : field != null ? field.GetValue(this) : null);
        }
    }

    /// <summary>
    /// 绑定一个文本: 显示属性的值
    /// </summary>
    public void bind(string key, UILabel label, bool callNow = true) {
        UpdateCallback callback = value => label.text = value + string.Empty;
        // Stores one callback per label. Binding the same label again replaces the stored
        // callback, so unbind removes only the latest one.
        labels[label] = callback;
        bind(key, callback, callNow);
    }

    public void unbind(string key, UILabel label) {
        unbind(key, (UpdateCallback) labels[label]);
    }

    public void unbind(string key, UpdateCallback callback) {
        ArrayList list = (ArrayList) callbacks[key];
        if (list != null) {
            list.Remove(callback);
        }
    }

    /// <summary>
    /// 服务器的列表, 每行转成 T(不是列表时为空)
    /// </summary>
    public List<T> json2list<T>(IEnumerable rows) {
        List<T> list = new List<T>();
        // A JsonData that is not an array gives an empty list. Other enumerables are read row by
        // row as JsonData.
        if (rows != null && (!(rows is JsonData) || ((JsonData) rows).IsArray)) {
            foreach (JsonData row in rows) {
                list.Add(json2info<T>(row));
            }
        }
        return list;
    }

    public T json2info<T>(JsonData json) {
        return CacheData.json2info<T>(json);
    }
}
