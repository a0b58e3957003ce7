/*
 * Holds static level values, a dead flag, four counters, a current name and a list of names, that
 * outlive any single scene until code resets them.
 */
using System.Collections.Generic;
using UnityEngine;
using Managers;

namespace Utility
{
    public static class LevelObjectsController
    {
        public static bool isPlayerDead = false;

        public static int mCars = 0;
        public static int mHits = 0;
        public static int mPeople = 0;
        public static int mAnimals = 0;

        public static string mName = string.Empty;
        public static List<string> Names = new List<string>();
    }
}
