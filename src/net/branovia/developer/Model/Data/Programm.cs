/*
 * Base record for a program stored through SimpleSQL with Id as the primary key. Its progress is
 * capped by a size derived from Id and guarded by a hash of the type name, Id and progress.
 * AppendProgress and GetCheckedProgress both accept the value when progress is zero or the hash
 * matches. Otherwise they reset progress to 0 and throw.
 */
using System;
using Helpers;
using SimpleSQL;
using UnityEngine;

namespace net.branovia.developer.Model.Data
{
    public class Programm
    {
        public Programm()
        {
            Id = -1;
        }

        public Programm(string name, long progress)
        {
            Id = -1;
            Name = name;
            Progress = progress;
        }


        public Programm(long id, string name, long progress, string progressHash)
        {
            Id = id;
            Name = name;
            Progress = progress;
            ProgressHash = progressHash;
        }

        [PrimaryKey]
        public long Id { get; set; }

        public string Name { get; set; }
        public long Progress { get; set; }

        public string ProgressHash { get; set; }

        public long GetSize()
        {
            // Size grows with the square root of Id. Example: Id 10 gives 600 × sqrt(11) ≈
            // 1989.97, which truncates to 1989.
            return (long)(600f * Mathf.Sqrt(Id*1.1f));
        }

        private string GetStringForHash()
        {
            return GetType().Name + '_' + Id + '_' + Progress;
        }

        public long AppendProgress(long value)
        {
            // Zero progress skips the hash test, so a new record without a hash can start
            // accumulating.
            if (Progress == 0 || ProgressHash.Equals(HashHelper.GetHash(GetStringForHash())))
            {
                // Progress is clamped so it never exceeds GetSize, and the hash is then refreshed
                // for the new value.
                Progress = Math.Min(Progress + value, GetSize());
                ProgressHash = HashHelper.GetHash(GetStringForHash());
            }
            else
            {
                Progress = 0;
                throw new SystemException("Progress value corrupted!");
            }

            return Progress;
        }

        public long GetCheckedProgress()
        {
            if (Progress == 0 || ProgressHash.Equals(HashHelper.GetHash(GetStringForHash())))
            {
                return Progress;
            }
            else
            {
                Progress = 0;
                throw new SystemException("Progress value corrupted!");
            }
        }
    }
}
