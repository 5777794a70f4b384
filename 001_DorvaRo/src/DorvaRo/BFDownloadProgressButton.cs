/*
 * A BFButton that implements IObserver with empty handlers, so progress and finish calls do
 * nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    public class BFDownloadProgressButton : BFButton,IObserver
    {
        public void OnUpdate(object obj)
        {
        }

        public void OnFinish(object obj)
        {
        }
    }
}
