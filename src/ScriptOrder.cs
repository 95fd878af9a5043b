/*
 * An attribute carrying an integer order value given in its constructor.
 */
using UnityEngine;

public class ScriptOrder : System.Attribute
{
    public int order;

    public ScriptOrder(int order)
    {
        this.order = order;
    }
}
