/*
 * Helpers for moving items from one list to another and for cached number strings, so the timer
 * and level labels avoid building a new string on each call.
 */
using System.Collections.Generic;

using UnityEngine;
public class Util<T> {
    public static void AddClearList(List<T> source, List<T> destination){
        for (int i = 0; i < source.Count; i++){
            destination.Add(source[i]);
        }
        source.Clear();
    }
}
public class Util {

    public static string[] _str = null;
    public static string GetNumberString(int num){
        if (_str == null){
            // Built once on first use. Only 0 to 999 come from the cache; other numbers build a
            // new string.
            _str = new string[1000];
            for (int i = 0; i < _str.Length; i++){
                _str[i] = "" + i;
            }
        }
        if (num > -1 && num < _str.Length){
            return _str[num];
        }
        return "" + num;
    }

    public static int maxLevel;
    public static string[] _str_level;

    public static string GetNumberString_LEVEL(int num)
    {
        if (num > maxLevel)
        {
            return GetNumberString(num);
        }

        // Filled once, for 0 to 49, using maxLevel as it stands at that moment; later changes to
        // maxLevel do not show in these strings.
        if (_str_level == null){
            _str_level = new string[50];
            for (int i = 0; i < _str_level.Length; i++){
                _str_level[i] = "" + i + "/" + maxLevel;
            }
        }
        if (num > -1 && num < _str_level.Length){
            return _str_level[num];
        }
        return "" + num + "/" + maxLevel;
    }
}
