/*
 * Contract for calling a static method by name, either returning a T or taking arguments.
 */
namespace Facebook.Unity.Mobile.Android {
  using UnityEngine;

  internal interface IAndroidJavaClass {
    T CallStatic<T>(string methodName);

    void CallStatic(string methodName, params object[] args);
  }
}
