/*
 * Contract for a quest bound to an activity type that can be started from its quest info.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using UnityEngine;

    public interface IActivityQuest
    {
        ActivityType activityType { get; }

        void GoDoQuest(DtoActivityQuestInfo questInfo);
    }
