/*
 * Keeps named pools of reusable objects. CreateObjectPool stores a factory and fills a stack with
 * count objects, and it must run before pop or push use that name. pop refills an empty stack with
 * another count objects before popping, and push returns an object to its stack.
 */
using System.Collections.Generic;

public class PoolBase<T> where T : class
{
    public delegate T Func(); Dictionary<string, Func> create_fn = new Dictionary<string, Func>();
    public Dictionary<string, Stack<T>> objects_map = new Dictionary<string, Stack<T>>();
    public Dictionary<string, short> objects_map_count = new Dictionary<string, short>();

    public PoolBase() { }

    public void CreateObjectPool(short count, string name, Func fn)
    {
        create_fn[name] = fn;
        Stack<T> objects = new Stack<T>(count);
        // A name that is already registered makes Add throw, after its factory has already been
        // replaced above.
        objects_map.Add(name, objects);
        objects_map_count.Add(name, count);
        allocate(name);
    }

    void allocate(string name)
    {
        for (int i = 0; i < objects_map_count[name]; i++)
        {
            objects_map[name].Push(create_fn[name]());
        }
    }

    public T pop(string name)
    {
        if (objects_map[name].Count <= 0)
        {
            allocate(name);
        }
        return objects_map[name].Pop();
    }

    public void push(T obj, string name)
    {
        objects_map[name].Push(obj);
    }
}
