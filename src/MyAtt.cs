/*
 * Inspector property attribute that carries one arbitrary object value in obj.
 */
using UnityEngine;

public class MyAtt :PropertyAttribute  {

  public object obj;

}
