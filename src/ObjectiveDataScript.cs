/*
 * Declares an empty class with only a public parameterless constructor.
 */
using UnityEngine;

public class ObjectiveDataScript
{

    public ObjectiveDataScript() { }  
}
