/*
 * Parses ini text, read from a file path or from a Unity Resources text asset, into per-section
 * key-to-value dictionaries. The field current selects the section that every lookup reads.
 * Parsing leaves it on the unnamed section, and goTo switches it. A key missing from current falls
 * back to errorList's desc when errorList is set, and each GetString overload differs only in what
 * it returns on a miss.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// ini 文件: [Section] 行分节, key=value 行取值, ; 或 # 开头为注释.
/// 语言文件中找不到的键再到服务器错误码表 (errorList) 里找.
/// </summary>
public class IniFile {
    private readonly Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>();
    private Dictionary<string, string> current;

    /// <summary>
    /// 服务器错误码 -> 提示文字
    /// </summary>
    public CacheWrap<error_code> errorList;

    /// <param name="name">Resources 下的文本名 (fromFile 时为文件路径)</param>
    public IniFile(string name, bool fromFile) {
        // A missing asset leaves text empty, so parse still runs and builds only the unnamed
        // section.
        string text = string.Empty;
        if (fromFile) {
            text = File.ReadAllText(name);
        } else {
            TextAsset asset = Resources.Load(name) as TextAsset;
            if (asset != null) {
                text = asset.text;
            } else {
                Debuger.LogError("IniFile not found: " + name);
            }
        }
        parse(text);
    }

    private void parse(string text) {
        current = new Dictionary<string, string>();
        // Keys that appear before any [Section] header are stored under the empty-string section.
        sections[string.Empty] = current;
        foreach (string raw in text.Split('\n')) {
            string line = raw.Trim();
            if (line.Length == 0 || line[0] == ';' || line[0] == '#') {
                continue;
            }
            if (line[0] == '[' && line[line.Length - 1] == ']') {
                string section = line.Substring(1, line.Length - 2).Trim();
                // A repeated header reopens the existing section, so its keys merge, and a
                // repeated key keeps its last value.
                if (!sections.TryGetValue(section, out current)) {
                    current = new Dictionary<string, string>();
                    sections[section] = current;
                }
                continue;
            }
            int index = line.IndexOf('=');
            // Lines without '=' or starting with '=' are skipped. Only the first '=' splits, so
            // "a=b=c" gives key "a" and value "b=c".
            if (index <= 0) {
                continue;
            }
            // A literal backslash-n in a value becomes a real newline, so "A\nB" reads back as two
            // lines.
            current[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim().Replace("\\n", "\n");
        }
        current = sections[string.Empty];
    }

    /// <summary>
    /// 转到某一节, 之后的取值都在这一节里
    /// </summary>
    public void goTo(string section) {
        // An unknown section is created empty, so lookups in it go straight to errorList or the
        // caller's default.
        if (!sections.TryGetValue(section, out current)) {
            current = new Dictionary<string, string>();
            sections[section] = current;
        }
    }

    private bool tryGet(string key, out string value) {
        if (key != null && current.TryGetValue(key.Trim(), out value)) {
            return true;
        }
        // errorList is indexed with the untrimmed key.
        error_code error = errorList == null || key == null ? null : errorList[key] as error_code;
        value = error == null ? null : error.desc;
        return value != null;
    }

    /// <summary>
    /// 取值, 没有时返回键本身
    /// </summary>
    public string GetString(string key) {
        string value;
        return tryGet(key, out value) ? value : key;
    }

    /// <summary>
    /// 取值, 没有时返回 defaultValue
    /// </summary>
    public string GetString(string key, string defaultValue) {
        string value;
        return tryGet(key, out value) ? value : defaultValue;
    }

    /// <summary>
    /// 取值并以 args 填入 {0} {1} ...
    /// </summary>
    public string GetString(string key, params object[] args) {
        // string.Format reads every brace in the value as format syntax, while ReplaceString only
        // swaps the numbered placeholders.
        return string.Format(GetString(key), args);
    }

    /// <summary>
    /// 取值并把 {0} {1} ... 依次替换为 args (值里其他括号原样保留)
    /// </summary>
    public string ReplaceString(string key, params string[] args) {
        string value = GetString(key);
        for (int i = 0; i < args.Length; i++) {
            value = value.Replace("{" + i + "}", args[i]);
        }
        return value;
    }

    public int GetInt(string key) {
        int value;
        // An empty default makes a missing key, like non-numeric text, parse-fail to 0.
        return int.TryParse(GetString(key, string.Empty), out value) ? value : 0;
    }
}
