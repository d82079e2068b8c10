using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using LD52.Characters;
using LD52.Example;
using LD52.Utils;
using UnityEngine;
using Xunit;

// The scene lives in the stand-in's static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LD52.Tests
{
    /// <summary>
    /// Plays the level as a person would, with the axes.
    /// </summary>
    public static class Play
    {
        [ModuleInitializer]
        internal static void QuietLogs()
        {
            Console.SetError(TextWriter.Null);
        }

        /// <summary>
        /// Steers toward the target, frame by frame, until the player is there.
        /// </summary>
        public static void SwimTo(this Level level, float x, float y)
        {
            var target = new Vector2(x, y);
            for (int i = 0; i < 600; i++)
            {
                var way = target - (Vector2)level.swimMovement.transform.position;
                if (way.magnitude < .3f)
                {
                    return;
                }

                level.Move(way.normalized.x, way.normalized.y, 1);
            }

            Assert.Fail($"the player did not reach ({x}, {y})");
        }

        /// <summary>
        /// Puts the player there at once, for the jobs that don't rest on swimming.
        /// </summary>
        public static void Stand(this Level level, Vector3 position, int frames)
        {
            level.swimMovement.transform.position = position;
            level.Frames(frames);
        }

        /// <summary>
        /// Drops two seaweed into the storage and stands at the table until the salad is done.
        /// </summary>
        public static void CookSalad(this Level level)
        {
            level.playerStorage.states[0] = new StorageState(2, 3);
            level.Stand(level.storage.transform.position, 2);
            level.Stand(level.cookingTable.transform.position, 95);
        }
    }

    /// <summary>
    /// Records something at each notification of the subject it observes.
    /// </summary>
    public class Recorder<T> : IObserver
    {
        private readonly Func<T> _read;

        public readonly List<T> Seen = new();

        public Recorder(Func<T> read)
        {
            _read = read;
        }

        public void Process(ISubject subject)
        {
            Seen.Add(_read());
        }
    }
}
