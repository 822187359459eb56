// Stands in for the in-app purchase plug-in (the phone's store service). No store exists here:
// every purchase is answered unpaid, unless a test has called answer_paid_for_tests(true).
using System;
using UnityEngine;

public static class Billing
{
    static bool answer_paid;

    public static void answer_paid_for_tests(bool paid)
    {
        answer_paid = paid;
    }

    public static void Purchase(string product, Action<bool> done)
    {
        Engine.Write("billing: " + product + (answer_paid ? " granted" : " refused"));
        done(answer_paid);
    }
}
