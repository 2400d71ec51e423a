/*
 * Decides whether a SIP id is allowed by a profile in the collection and sets the call priority
 * that applies. ValidateSipId first allows the cases where the profile does not restrict the given
 * side of the call. It then hands off to validateSipId, which tests the profile's dial patterns
 * and then its child profiles recursively, tracking visited ids so that cycles end.
 */
using System;
using System.Collections.Generic;
using CylaVan.Objects.Voice;

namespace CylaVan.Objects.Sip
{
    public class SipProfileCollection : ObjectCollectionBase<SipProfile>
    {
        /// <summary>
        /// Check sip profile 
        /// </summary>
        public bool ValidateSipId(int profileId, string sipId, bool isFrom, bool isOutgoing, ref CallPriority priority)
        {
            //Если не задан профиль вызов доступен
            if (profileId == 0)
            {
                return true;
            }

            SipProfile profile = FindById(profileId);
            // если профиль по какой-то причине не найден, определить доступность вызова нельзя
            if (profile == null)
            {
                return false;
            }

            //Если один из номеров должен быть пустым, а другой нет, то звонок доступен
            if (isOutgoing && isFrom)
            {
                // The calling side of an outgoing call is never restricted by a profile, so it is
                // allowed whatever sipId is.
                return true;
            }

            // For each of the other three sides, a profile whose matching Apply flag is off does
            // not restrict that side.
            if (isOutgoing && !isFrom && !profile.ApplyOutgoingTo)
            {
                return true;
            }

            if (!isOutgoing && isFrom && !profile.ApplyIncomingFrom)
            {
                return true;
            }

            if (!isOutgoing && !isFrom && !profile.ApplyIncomingTo)
            {
                return true;
            }

            // Starts a fresh list of visited profile ids for the recursive check; priority changes
            // only if some profile allows the id.
            List<int> profiles = new List<int>();
            return validateSipId(profileId, sipId, isFrom, isOutgoing, ref priority, profiles);
        }

        /// <summary>
        /// Uses the same side checks as ValidateSipId but returns false, so a child profile that
        /// does not apply to this side grants nothing. The profile id is recorded as visited before
        /// its patterns and children are checked.
        /// </summary>
        private bool validateSipId(int profileId, string sipId, bool isFrom, bool isOutgoing, ref CallPriority priority, List<int> profiles)
        {
            //Если не задан профиль вызов нельзя определить
            if (profileId == 0)
            {
                return false;
            }

            SipProfile profile = FindById(profileId);
            // если профиль по какой-то причине не найден, определить доступность вызова нельзя
            if (profile == null)
            {
                return false;
            }

            if (isOutgoing && isFrom)
            {
                return false;
            }

            if (isOutgoing && !isFrom && !profile.ApplyOutgoingTo)
            {
                return false;
            }

            if (!isOutgoing && isFrom && !profile.ApplyIncomingFrom)
            {
                return false;
            }

            if (!isOutgoing && !isFrom && !profile.ApplyIncomingTo)
            {
                return false;
            }

            profiles.Add(profileId);

            // All exclude patterns are tested first, so an exclusion wins over an include pattern
            // wherever it sits in the list. An excluded id is denied without consulting child
            // profiles.
            foreach (SipNumberPattern pattern in profile.DialPatterns)
            {
                if (pattern.IsExclude() && pattern.IsMatch(sipId))
                {
                    return false;
                }
            }

            foreach (SipNumberPattern pattern in profile.DialPatterns)
            {
                if (!pattern.IsExclude() && pattern.IsMatch(sipId))
                {
                    // The first matching include pattern gives this profile's own Priority.
                    priority = profile.Priority;
                    return true;
                }
            }

            // Children are tried in order and the first that allows the id wins. Ids already in
            // profiles are skipped, which ends cycles. The list is shared across branches, so a
            // profile visited in a failed branch is not tried again.
            foreach (SipProfile.ChildProfileInfo childProfile in profile.ChildProfiles)
            {
                if (childProfile.ProfileId != 0 && !profiles.Contains(childProfile.ProfileId))
                {
                    // Works on a copy so a child that fails cannot change priority.
                    CallPriority childPriority = priority;
                    if (validateSipId(childProfile.ProfileId, sipId, isFrom, isOutgoing, ref childPriority, profiles))
                    {
                        if (childProfile.Priority != null)
                        {
                            // A priority set on the child link overrides the one the child's own
                            // match produced.
                            priority = (CallPriority)childProfile.Priority;
                        }
                        else
                        {
                            priority = childPriority;
                        }
                        return true;
                    }
                }
            }

            // No pattern and no child allowed the id.
            return false;
        }
    }
}
