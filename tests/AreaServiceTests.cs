/*
 * Checks AreaService's jobs against the database through their boolean results and
 * IsExistsAreaCode; each test adds rows under its own code, so tests don't read each other's rows.
 */
using System.Data.SqlClient;
using Xunit;

namespace MIVITO
{
    // One class, as the jobs share MainForm.con; each test has its own codes on a fresh stand-in.
    public class AreaServiceTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so this service is never reused across
        /// tests.
        /// </summary>
        private AreaService service = new AreaService();

        /// <summary>
        /// Only the code varies, so whether an add clashes depends on the code alone.
        /// </summary>
        private static Area NewArea(string code)
        {
            return new Area { AreaCode = code, AreaName = "东区", Spell = "dq", Wbx = "ta" };
        }

        [Fact]
        public void AddAreaPutsTheCodeInUse()
        {
            Assert.False(service.IsExistsAreaCode("T01"));
            Assert.True(service.AddArea(NewArea("T01")));
            Assert.True(service.IsExistsAreaCode("T01"));
        }

        [Fact]
        public void DeleteFreesTheCode()
        {
            service.AddArea(NewArea("T02"));
            Assert.True(service.Delete("T02"));
            Assert.False(service.IsExistsAreaCode("T02"));
        }

        [Fact]
        public void ModifyChangesAnAreaInUse()
        {
            service.AddArea(NewArea("T03"));
            Assert.True(service.Modify(new Area { AreaCode = "T03", AreaName = "西区", Spell = "xq", Wbx = "sa" }));
        }

        [Fact]
        public void ModifyStateChangesAnAreaInUse()
        {
            service.AddArea(NewArea("T04"));
            Assert.True(service.ModifyState("T04", "1"));
        }

        [Fact]
        public void JobsOnACodeThatNoRowHoldsReturnFalse()
        {
            // No row holds T05, so each job reports false instead of throwing.
            Assert.False(service.Modify(NewArea("T05")));
            Assert.False(service.ModifyState("T05", "1"));
            Assert.False(service.Delete("T05"));
        }

        [Fact]
        public void AddAreaOfACodeInUseThrows()
        {
            service.AddArea(NewArea("T06"));
            // The repeated code makes the database raise an error, which AddArea lets through as a
            // SqlException rather than returning false.
            Assert.Throws<SqlException>(() => service.AddArea(NewArea("T06")));
        }
    }
}
