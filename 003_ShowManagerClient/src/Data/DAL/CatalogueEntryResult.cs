/*
 * A mutable record of 52 settable properties (IDs, place numbers, points, flags, status IDs,
 * timestamps and two text fields) with two levels of comparison. Equals and GetHashCode cover the
 * same broad set of fields, so instances behave consistently in hash-based collections.
 * EqualsResult checks a narrower subset that leaves out points, the Automatic flags, the printing
 * and sync flags, Qualification, timestamps and Comments. Clone makes a shallow copy that can be
 * changed without touching the source.
 */
using LiteDB;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ShowManager.Client.Data.DAL
{
    /// <summary>
    /// IEquatable makes generic collections and
    /// EqualityComparer&lt;CatalogueEntryResult&gt;.Default call the typed Equals below instead of
    /// the object overload.
    /// </summary>
    public class CatalogueEntryResult : IEquatable<CatalogueEntryResult>
    {
		public int Id { get; set; }
		public int UserID { get; set; }
		public int EventID { get; set; }
		public int EventEntryID { get; set; }
		public int GroupID { get; set; }
		public int BreedID { get; set; }
		public int BreedSectionID { get; set; }
		public bool Gender { get; set; }
		public int ClassID { get; set; }
		/// <summary>
		/// ClassIDForRunOff is not part of Equals, EqualsResult or GetHashCode, so two records that
		/// differ only here compare equal.
		/// </summary>
		public int ClassIDForRunOff { get; set; }
		public int ClassTypeID { get; set; }
		public int ExhibitNumber { get; set; }
		public bool IsEntered { get; set; }
		public int EntryResultStatusID { get; set; }
		public int ClassPlaceNumber { get; set; }
		public int BreedPlaceNumber { get; set; }
		public int GenderPlaceNumber { get; set; }
		public bool ClassInBreed { get; set; }
		public bool OverallPuppyWinner { get; set; } = false;
		public bool OverallGroupPuppyWinner { get; set; } = false;
		public bool OverallShowPuppyWinner { get; set; } = false;
		public bool ClassInBreedAutomatic { get; set; }
        public int GroupPlaceNumber { get; set; }
		public bool ClassInGroup { get; set; }
		public bool ClassInGroupAutomatic { get; set; }
        public int ShowPlaceNumber { get; set; }
		public bool ClassInShow { get; set; }
		public bool ClassInShowAutomatic { get; set; }
		public int SpecialClassPlaceNumber { get; set; }
		public int ClassPoints { get; set; }
		public int GenderPoints { get; set; }
		public int BreedPoints { get; set; }
		public int GroupPoints { get; set; }
		public int ShowPoints { get; set; }
		public bool ChallengePrinted { get; set; }
		/// <summary>
		/// IsDirty, IsResult and IsSentToServer start false. They are compared by Equals but not by
		/// EqualsResult, so flipping one changes Equals and the hash but leaves EqualsResult true.
		/// </summary>
		public bool IsDirty { get; set; } = false;
		public bool IsResult { get; set; } = false;
		public bool IsSentToServer { get; set; } = false;
		public bool EligibleForCacib { get; set; } = false;
		/// <summary>
		/// A20Printed is left out of Equals and GetHashCode, unlike ChallengePrinted and
		/// CacibPrinted.
		/// </summary>
		public bool A20Printed { get; set; }
		public bool CacibPrinted { get; set; }
		public int CacibPlaceNumber { get; set; }
		public string Qualification { get; set; }
		/// <summary>
		/// Of the three timestamps, only ClientModifiedDateTime is compared and hashed, and only
		/// through Equals; the server and steward times never affect equality.
		/// </summary>
		public DateTime? ServerModifiedDateTime { get; set; }
		public DateTime? StewardModifiedDateTime { get; set; }
		public DateTime? ClientModifiedDateTime { get; set; }
		/// <summary>
		/// BreedClassResultStatusID is skipped by every comparison, while the four group and show
		/// status IDs below are checked by both Equals and EqualsResult.
		/// </summary>
		public int BreedClassResultStatusID { get; set; }
		public int GroupResultStatusID { get; set; }
		public int GroupClassResultStatusID { get; set; }
		public int ShowResultStatusID { get; set; }
		public int ShowClassResultStatusID { get; set; }
		public string Comments { get; set; }
		/// <summary>
		/// Every property is a value type, a nullable DateTime or an immutable string, so the
		/// memberwise copy shares nothing mutable with the source.
		/// </summary>
		public CatalogueEntryResult Clone() { return (CatalogueEntryResult)this.MemberwiseClone(); }

		public override bool Equals(object obj)
		{
			// The as cast yields null for a null argument or for any other type, and the typed
			// Equals then returns false.
			return Equals(obj as CatalogueEntryResult);
		}

		/// <summary>
		/// Compares only the IDs, placings, puppy-winner and Class-In flags, CACIB place and
		/// group/show status IDs. For example, a clone with ClassPoints raised from 0 to 5 and
		/// IsDirty set still passes here but fails Equals. GetHashCode does not follow this subset.
		/// </summary>
		public bool EqualsResult(CatalogueEntryResult other)
		{
			// The null check comes first so the && chain stops before any member of other is read.
			return other != null &&
			Id == other.Id &&
			UserID == other.UserID &&
			EventID == other.EventID &&
			EventEntryID == other.EventEntryID &&
			GroupID == other.GroupID &&
			BreedID == other.BreedID &&
			BreedSectionID == other.BreedSectionID &&
			Gender == other.Gender &&
			ClassID == other.ClassID &&
			ClassTypeID == other.ClassTypeID &&
			ExhibitNumber == other.ExhibitNumber &&
			IsEntered == other.IsEntered &&
			EntryResultStatusID == other.EntryResultStatusID &&
			ClassPlaceNumber == other.ClassPlaceNumber &&
			BreedPlaceNumber == other.BreedPlaceNumber &&
			GenderPlaceNumber == other.GenderPlaceNumber &&
			ClassInBreed == other.ClassInBreed &&
			OverallPuppyWinner == other.OverallPuppyWinner &&
			OverallGroupPuppyWinner == other.OverallGroupPuppyWinner &&
			OverallShowPuppyWinner == other.OverallShowPuppyWinner &&
			GroupPlaceNumber == other.GroupPlaceNumber &&
			ClassInGroup == other.ClassInGroup &&
			ShowPlaceNumber == other.ShowPlaceNumber &&
			ClassInShow == other.ClassInShow &&
			SpecialClassPlaceNumber == other.SpecialClassPlaceNumber &&
			CacibPlaceNumber == other.CacibPlaceNumber &&
			GroupResultStatusID == other.GroupResultStatusID &&
			GroupClassResultStatusID == other.GroupClassResultStatusID &&
			ShowResultStatusID == other.ShowResultStatusID &&
			ShowClassResultStatusID == other.ShowClassResultStatusID
			;
		}

		/// <summary>
		/// Strings use ordinal ==, so a null and an empty Qualification or Comments differ. The
		/// nullable ClientModifiedDateTime goes through EqualityComparer, so two nulls count as
		/// equal.
		/// </summary>
		public bool Equals(CatalogueEntryResult other)
		{
			return other != null &&
			Id == other.Id &&
			UserID == other.UserID &&
			EventID == other.EventID &&
			EventEntryID == other.EventEntryID &&
			GroupID == other.GroupID &&
			BreedID == other.BreedID &&
			BreedSectionID == other.BreedSectionID &&
			Gender == other.Gender &&
			ClassID == other.ClassID &&
			ClassTypeID == other.ClassTypeID &&
			ExhibitNumber == other.ExhibitNumber &&
			IsEntered == other.IsEntered &&
			EntryResultStatusID == other.EntryResultStatusID &&
			ClassPlaceNumber == other.ClassPlaceNumber &&
			BreedPlaceNumber == other.BreedPlaceNumber &&
			GenderPlaceNumber == other.GenderPlaceNumber &&
			ClassInBreed == other.ClassInBreed &&
			OverallPuppyWinner == other.OverallPuppyWinner &&
			OverallGroupPuppyWinner == other.OverallGroupPuppyWinner &&
			OverallShowPuppyWinner == other.OverallShowPuppyWinner &&
			ClassInBreedAutomatic == other.ClassInBreedAutomatic &&
			GroupPlaceNumber == other.GroupPlaceNumber &&
			ClassInGroup == other.ClassInGroup &&
			ClassInGroupAutomatic == other.ClassInGroupAutomatic &&
			ShowPlaceNumber == other.ShowPlaceNumber &&
			ClassInShow == other.ClassInShow &&
			ClassInShowAutomatic == other.ClassInShowAutomatic &&
			SpecialClassPlaceNumber == other.SpecialClassPlaceNumber &&
			ClassPoints == other.ClassPoints &&
			GenderPoints == other.GenderPoints &&
			BreedPoints == other.BreedPoints &&
			GroupPoints == other.GroupPoints &&
			ShowPoints == other.ShowPoints &&
			ChallengePrinted == other.ChallengePrinted &&
			IsDirty == other.IsDirty &&
			IsResult == other.IsResult &&
			IsSentToServer == other.IsSentToServer &&
			EligibleForCacib == other.EligibleForCacib &&
			CacibPrinted == other.CacibPrinted &&
			CacibPlaceNumber == other.CacibPlaceNumber &&
			Qualification == other.Qualification &&
			EqualityComparer<DateTime?>.Default.Equals(ClientModifiedDateTime, other.ClientModifiedDateTime) &&
			GroupResultStatusID == other.GroupResultStatusID &&
			GroupClassResultStatusID == other.GroupClassResultStatusID &&
			ShowResultStatusID == other.ShowResultStatusID &&
			ShowClassResultStatusID == other.ShowClassResultStatusID &&
			Comments == other.Comments;
		}

        /// <summary>
        /// Mixes in each field that Equals compares, so equal objects always hash alike. Each step
        /// multiplies the running value by -1521134295 and adds the field's hash, and the products
        /// overflow int and wrap in an unchecked context. Every input is settable, so changing a
        /// field after the object is stored in a HashSet or used as a dictionary key changes its
        /// hash.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 742506884;
            hashCode = hashCode * -1521134295 + Id.GetHashCode();
            hashCode = hashCode * -1521134295 + UserID.GetHashCode();
            hashCode = hashCode * -1521134295 + EventID.GetHashCode();
            hashCode = hashCode * -1521134295 + EventEntryID.GetHashCode();
            hashCode = hashCode * -1521134295 + GroupID.GetHashCode();
            hashCode = hashCode * -1521134295 + BreedID.GetHashCode();
            hashCode = hashCode * -1521134295 + BreedSectionID.GetHashCode();
            // bool hashes to 1 for true and 0 for false, so flipping Gender from false to true
            // adds 1 at this step before later multiplications spread it.
            hashCode = hashCode * -1521134295 + Gender.GetHashCode();
            hashCode = hashCode * -1521134295 + ClassID.GetHashCode();
            hashCode = hashCode * -1521134295 + ClassTypeID.GetHashCode();
            hashCode = hashCode * -1521134295 + ExhibitNumber.GetHashCode();
            hashCode = hashCode * -1521134295 + IsEntered.GetHashCode();
            hashCode = hashCode * -1521134295 + EntryResultStatusID.GetHashCode();
            hashCode = hashCode * -1521134295 + ClassPlaceNumber.GetHashCode();
            hashCode = hashCode * -1521134295 + BreedPlaceNumber.GetHashCode();
            hashCode = hashCode * -1521134295 + GenderPlaceNumber.GetHashCode();
            hashCode = hashCode * -1521134295 + ClassInBreed.GetHashCode();
            hashCode = hashCode * -1521134295 + OverallPuppyWinner.GetHashCode();
            hashCode = hashCode * -1521134295 + OverallGroupPuppyWinner.GetHashCode();
            hashCode = hashCode * -1521134295 + OverallShowPuppyWinner.GetHashCode();
            hashCode = hashCode * -1521134295 + ClassInBreedAutomatic.GetHashCode();
            hashCode = hashCode * -1521134295 + GroupPlaceNumber.GetHashCode();
            hashCode = hashCode * -1521134295 + ClassInGroup.GetHashCode();
            hashCode = hashCode * -1521134295 + ClassInGroupAutomatic.GetHashCode();
            hashCode = hashCode * -1521134295 + ShowPlaceNumber.GetHashCode();
            hashCode = hashCode * -1521134295 + ClassInShow.GetHashCode();
            hashCode = hashCode * -1521134295 + ClassInShowAutomatic.GetHashCode();
            hashCode = hashCode * -1521134295 + SpecialClassPlaceNumber.GetHashCode();
            hashCode = hashCode * -1521134295 + ClassPoints.GetHashCode();
            hashCode = hashCode * -1521134295 + GenderPoints.GetHashCode();
            hashCode = hashCode * -1521134295 + BreedPoints.GetHashCode();
            hashCode = hashCode * -1521134295 + GroupPoints.GetHashCode();
            hashCode = hashCode * -1521134295 + ShowPoints.GetHashCode();
            hashCode = hashCode * -1521134295 + ChallengePrinted.GetHashCode();
            hashCode = hashCode * -1521134295 + IsDirty.GetHashCode();
            hashCode = hashCode * -1521134295 + IsResult.GetHashCode();
            hashCode = hashCode * -1521134295 + IsSentToServer.GetHashCode();
            hashCode = hashCode * -1521134295 + EligibleForCacib.GetHashCode();
            hashCode = hashCode * -1521134295 + CacibPrinted.GetHashCode();
            hashCode = hashCode * -1521134295 + CacibPlaceNumber.GetHashCode();
            // EqualityComparer returns 0 for a null Qualification instead of throwing.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Qualification);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(ClientModifiedDateTime);
            hashCode = hashCode * -1521134295 + GroupResultStatusID.GetHashCode();
            hashCode = hashCode * -1521134295 + GroupClassResultStatusID.GetHashCode();
            hashCode = hashCode * -1521134295 + ShowResultStatusID.GetHashCode();
            hashCode = hashCode * -1521134295 + ShowClassResultStatusID.GetHashCode();
            // A null Comments skips the step rather than mixing in a value. This stays consistent
            // with Equals because equal records have both null or the same text.
            if (Comments != null)
            {
                hashCode = hashCode * -1521134295 + Comments.GetHashCode();
            }
            return hashCode;
        }
    }
}
