/*
 * Groups the game's enumerations as nested types: level result and enemy behaviour states, spawn
 * slots, handedness, gun ownership, and two sets of billing result codes.
 */
using UnityEngine;

public class Enums
{
    public enum LevelState
    {
        Unfinished,
        Finished,
        Good,
        Excellent,
        /// <summary>
        /// Count comes last, so its value, 4, is the number of real states. LevelItem indexes its
        /// four-element levelsState array with these values.
        /// </summary>
        Count,
    }

    public enum EnemyState
    {
        Idle,
        Patrol,
        Alarm,
        Dead,
        Reload,
        Count,
    }

    /// <summary>
    /// Holds 25 members with values 0 to 24.
    /// </summary>
    public enum Spawn
    {
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,
        Ten,
        Eleven,
        Twelve,
        Thirteen,
        Fourteen,
        Fifteen,
        Sixteen,
        Seventeen,
        Eighteen,
        Nineteen,
        Twenty,
        Twenty_one,
        Twenty_two,
        Twenty_three,
        Twenty_four,
        Twenty_five
    }

    public enum Handed
    {
        Left,
        Right
    }

    /// <summary>
    /// Acquire is the starting state of the priced guns in Consts, and Acquired is the state of the
    /// free one.
    /// </summary>
    public enum GunState
    {
        Acquire,
        Acquired
    }

    /// <summary>
    /// Both billing enums have eight members that line up by position, so an int cast carries a
    /// member of one to the member of the other at the same place.
    /// </summary>
    public enum BillingReponses
    {
        BILLING_RESPONSE_RESULT_OK,
        BILLING_RESPONSE_RESULT_USER_CANCELED,
        BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE,
        BILLING_RESPONSE_RESULT_ITEM_UNAVAILABLE,
        BILLING_RESPONSE_RESULT_DEVELOPER_ERROR,
        BILLING_RESPONSE_RESULT_ERROR,
        BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED,
        BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED
    }

    public enum BillingCodes
    {
        OK,
        CANCELED,
        NOT_SUPPORTED,
        UNAVAILABLE,
        DEVELOPER_ERROR,
        ERROR,
        ALREADY_OWNED,
        NOT_OWNED
    }
}
