using System;
using System.Data;
using System.Reflection;
using Xunit;

namespace ValtaVex.Tests
{
    /// <summary>The rules that the CV_ methods rest on.</summary>
    public class RuleTests
    {
        /// <summary>
        /// The rules are called by reflection and open no connection, so the workers get null.
        /// </summary>
        private readonly DbConvertWork m_work = new DbConvertWork(new DbWorker(WorkSides.From, null), new DbWorker(WorkSides.To, null), null, true);

        private object Call(string method, params object[] args)
        {
            MethodInfo m = typeof(DbConvertWork).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
            return m.Invoke(m_work, args);
        }

        [Fact]
        public void CategoriesGetRunningCodesParentsAndNineDigitCodes()
        {
            var dt = new DataTable();
            dt.Columns.Add("plevel", typeof(int));
            dt.Columns.Add("name", typeof(string));
            // plevel runs 0 to 2, and each row is converted in list order.
            var rows = new[] { new object[] { 0, "A" }, new object[] { 1, "A1" }, new object[] { 2, "A1a" }, new object[] { 2, "A1b" },
                               new object[] { 1, "A2" }, new object[] { 2, "A2a" }, new object[] { 0, "B" }, new object[] { 1, "B1" } };
            var conv = new CProductCategoryConvert();
            var seen = new System.Collections.Generic.List<string>();
            foreach (object[] r in rows)
            {
                conv.DoConvert(dt.Rows.Add(r));
                seen.Add(string.Format("{0}:{1}:{2}:{3}/{4}", conv.code, conv.parentCode, conv.code2, conv.cate1name, conv.cate2name));
            }
            // Codes run from 1, the parent is the last code one level up, and code2 counts per
            // parent in three digits: A1b becomes 4, parent 2, 001001002, names A/A1.
            Assert.Equal(new[]
            {
                "1::001000000:/", "2:1:001001000:A/", "3:2:001001001:A/A1", "4:2:001001002:A/A1",
                "5:1:001002000:A/", "6:5:001002001:A/A2", "7::002000000:/", "8:7:002001000:B/",
            }, seen);
        }

        [Fact]
        public void LastDayOfAYearMonth()
        {
            Assert.Equal("2019-02-28", Call("LastDay", "2019-02"));
            Assert.Equal("2024-02-29", Call("LastDay", "2024-02"));
            Assert.Equal("2024-12-31", Call("LastDay", "2024-12"));
            Assert.Equal("2024-13-31", Call("LastDay", "2024-13"));
        }

        [Fact]
        public void QuantityInBoxesAndPieces()
        {
            // Out arguments come back in the array. 25.7 with 12 per box is cut to 25, giving 2
            // boxes and 1 piece; with 0 per box all 25 are pieces.
            var args = new object[] { 25.7, 12, null, null };
            Call("CalculateQtyToBox", args);
            Assert.Equal(new object[] { 2.0, 1.0 }, new[] { args[2], args[3] });

            args = new object[] { 25.7, 0, null, null };
            Call("CalculateQtyToBox", args);
            Assert.Equal(new object[] { 0.0, 25.0 }, new[] { args[2], args[3] });
        }

        [Fact]
        public void InputTypesAndEmployeeCodesAreRemapped()
        {
            // Input types 22 and 23 become 60 and 61, 50 becomes 1, and 3 stays 3.
            Assert.Equal(60, Call("GetInputType", 22));
            Assert.Equal(61, Call("GetInputType", 23));
            Assert.Equal(1, Call("GetInputType", 50));
            Assert.Equal(3, Call("GetInputType", 3));
            // Employee codes move up by one, and an empty code gives 0.
            Assert.Equal(1, Call("GetEmployeeCode", "00"));
            Assert.Equal(8, Call("GetEmployeeCode", "07"));
            Assert.Equal(0, Call("GetEmployeeCode", ""));
        }
    }
}
