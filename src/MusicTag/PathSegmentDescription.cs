/*
 * Keeps one path segment choice as three linked values: an EPathSegmentTypes value, its position
 * among the enum's values, and its text in PathSegmentTextList. Setting SegmentType or
 * SegmentValueIndex updates the other two. The enum position is also used as the list index, so
 * the list order must line up with the enum's value order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MusicTag {

    public class PathSegmentDescription {

        private EPathSegmentTypes segmentType;
        private string segmentText;
        private int valueIndex;

        public EPathSegmentTypes SegmentType {
            get {
                return segmentType;
            }
            set {
                segmentType = value;
                // IndexOf returns -1 for a value the enum does not define, and the list lookup
                // then throws ArgumentOutOfRangeException.
                valueIndex = ToSegmentIndex(value);
                SegmentText = PathSegmentTextList[SegmentValueIndex];
            }
        }

        public string SegmentText {
            get {
                return segmentText;
            }
            private set {
                segmentText = value;
            }
        }

        public int SegmentValueIndex {
            get {
                return valueIndex;
            }
            // An index outside the list still changes the fields before the list lookup throws,
            // leaving segmentType at its default.
            set {
                valueIndex = value;
                segmentType = ToSegmentType(valueIndex);
                SegmentText = PathSegmentTextList[SegmentValueIndex];
            }
        }

        /// <summary>
        /// Entry 0 is empty text. The entries follow Enum.GetValues order, which sorts by
        /// underlying value.
        /// </summary>
        public static readonly List<String> PathSegmentTextList = new List<String> { "", StringTable.bvb(5775), StringTable.bvb(5878), StringTable.bvb(5884), StringTable.bvb(5861), StringTable.bvb(5867), StringTable.bvb(5847), StringTable.bvb(5826), StringTable.bvb(5831), StringTable.bvb(5937) };
        
        public PathSegmentDescription(
            int segmentValueIndex) {
            // An out-of-range index leaves segmentType at its default, valueIndex at 0 and
            // SegmentText null.
            if (segmentValueIndex < 0 || segmentValueIndex >= PathSegmentTextList.Count) {
                return;
            }
            segmentType = ToSegmentType(segmentValueIndex);
            valueIndex = segmentValueIndex;
            SegmentText = PathSegmentTextList[SegmentValueIndex];
        }

        static EPathSegmentTypes ToSegmentType(
            int index) {
            try {
                // An index past the enum's values makes GetValue throw, and that is turned into
                // the default value.
                return (EPathSegmentTypes)Enum.GetValues(typeof(EPathSegmentTypes)).GetValue(index);
            } catch (Exception ) {
            }
            return default(EPathSegmentTypes);
        }

        static int ToSegmentIndex(
            EPathSegmentTypes type) {
            return Enum.GetValues(typeof (EPathSegmentTypes)).Cast<EPathSegmentTypes>().ToList().IndexOf(type);
        }
    }
}
