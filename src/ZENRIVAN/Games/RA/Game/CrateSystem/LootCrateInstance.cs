/*
 * Tracks one crate's unlock and open state using UTC tick timestamps. A StartOpenTime of 0 or
 * below means unlocking has not begun, and a type with zero open duration is unlocked from the
 * start. Every change to StartOpenTime or WasOpened raises StateChanged, and Open draws the reward
 * bundle at most once.
 */
using System;
using UnityEngine;

namespace ZENRIVAN.Games.RA.Game.CrateSystem {
    public class LootCrateInstance {
        private long _startOpenTime;
        private bool wasOpened;

        public LootCrateInstance(ILootCrateType crateType, long startOpenTime, string customPayload) {
            CrateType = crateType;
            StartOpenTime = startOpenTime;
            CustomPayload = customPayload;
        }

        public LootCrateInstance(ILootCrateType crateType) : this(crateType, 0L, string.Empty) { }

        public ILootCrateType CrateType { get; private set; }

        public bool IsUnlocking => UnlockingWasStarted && !IsUnlocked;

        private bool UnlockingWasStarted => StartOpenTime > 0;

        public bool IsLocked => !IsUnlocked && !IsUnlocking;

        /// <summary>
        /// Locked, unlocking and unlocked never overlap: unlocking means started but not finished,
        /// and locked means neither.
        /// </summary>
        public bool IsUnlocked => !NeedsUnlock || (UnlockingWasStarted && RemainingSeconds <= 0D);

        private bool NeedsUnlock => CrateType.OpenDurationInSeconds != 0;

        public double RemainingSeconds {
            get {
                if (!NeedsUnlock) return 0D;
                if (!UnlockingWasStarted) return CrateType.OpenDurationInSeconds;

                // The result turns negative once the duration has passed, so a 60-second crate
                // started 90 seconds ago gives -30.
                var passedSeconds = TimeSpan.FromTicks(TicksNow - StartOpenTime).TotalSeconds;

                return CrateType.OpenDurationInSeconds - passedSeconds;
            }
        }

        private static long TicksNow => DateTime.UtcNow.Ticks;

        public long StartOpenTime {
            get => _startOpenTime;
            private set {
                _startOpenTime = value;
                fireStateChange();
            }
        }

        public string CustomPayload { get; private set; }

        public bool WasOpened {
            get => wasOpened;
            set {
                wasOpened = value;
                fireStateChange();
            }
        }

        public event Action<LootCrateInstance> StateChanged;

        private void fireStateChange() {
            StateChanged?.Invoke(this);
        }

        public void StartUnlock() => StartOpenTime = DateTime.UtcNow.Ticks;

        public void ForceUnlock() {
            // Backdates the start by exactly the open duration so that the remaining time reaches
            // zero now.
            StartOpenTime = TicksNow - CrateType.OpenDurationInSeconds * TimeSpan.TicksPerSecond;
        }

        public void ReduceRemainingTime(double seconds) {
            // Moving the start earlier cuts the remaining time by that many seconds. On a crate
            // with StartOpenTime 0, the value turns negative and still counts as not started.
            StartOpenTime -= (long)(seconds * TimeSpan.TicksPerSecond);
        }

        public RewardBundle Open() {
            if (WasOpened) return null;
            var bundle = CrateType.DrawBundle(CustomPayload);
            WasOpened = true;
            return bundle;
        }
    }
}
