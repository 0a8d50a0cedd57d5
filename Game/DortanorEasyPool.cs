/*
 * Generic stack-based pool: ShowItem reuses the most recently returned item, or calls the creation
 * delegate when the stack is empty, and HideItem pushes an item back.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// 简易对象池
/// using：
///       DortanorEasyPool<TestClass> pool = new DortanorEasyPool<TestClass>(() => new TestClass());
///       Func<TestClass> fun = pool.ShowItem;
/// </summary>
public class DortanorEasyPool<T>
{
    Func<T> creatFunc;
    Stack<T> list = new Stack<T>();
    public DortanorEasyPool(Func<T> creatFunc)
    {
        this.creatFunc = creatFunc;
    }

    public T ShowItem()
    {
        T t;
        if(list.Count > 0)
        {
            t = list.Pop();
        }
        else
        {
            t = creatFunc();
        }
        return t;
    }

    /// <summary>
    /// Items are not reset or checked for duplicates, so hiding the same item twice lets two
    /// callers receive it.
    /// </summary>
    public void HideItem(T t)
    {
        list.Push(t);
    }
}
