/*
 * Declares an internal class holding two internal version-string constants.
 */
using System;
using System.Runtime.CompilerServices;

internal class MobileByMeAndroid_ProcessedByFody
{
    internal const String FodyVersion = "6.3.0.0";
    internal const String Realm = "10.1.0.0";
}
