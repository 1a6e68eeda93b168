/*
 * Runs the area stored procedures to add, modify, change the state of, delete and check for
 * duplicate codes of area records. All calls share one connection object, MainForm.con, which the
 * constructor also stores in the con field. Each method opens the connection only if it is closed,
 * runs one command and then closes it. The write methods return true only when the procedure
 * reports more than zero affected rows.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

namespace MIVITO
{
    public class AreaService
    {
        /// <summary>
        /// This holds the same object as MainForm.con, so closing it here also closes it for any
        /// other code that uses MainForm.con.
        /// </summary>
        private SqlConnection con;

        public AreaService()
        {
            con = MainForm.con; //获取连接对象
        }

        //方法说明：删除一条区域资料
        /*
         * 参数说明：
         *          areaCode:区域编码
        */
        public bool Delete(string areaCode)
        {
            // Parameters are bound by name, so each name must match a parameter of the stored
            // procedure.
            SqlCommand cmd = new SqlCommand("proc_DeleteArea", con);  //使用存储过程执行操作
            SqlParameter parm = new SqlParameter("areaCode", areaCode);

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(parm);

            bool flag = false;
            // An open connection is reused. The finally block closes it even if the procedure
            // throws, so the connection always ends closed, whatever its state on entry.
            if (con.State == ConnectionState.Closed) con.Open();
            try
            {
                // ExecuteNonQuery returns the number of affected rows. For example, one deleted
                // row gives true and no matching code gives 0 and false. If the procedure
                // suppresses row counts, the result is -1 and the method returns false.
                if (cmd.ExecuteNonQuery() > 0)
                {
                    flag = true;
                }
            }
            finally
            {
                con.Close();
            }
            return flag;

        }


        public bool Modify(Area area)
        {
            SqlCommand cmd = new SqlCommand("proc_ModifyArea", con);
            SqlParameter parmCode = new SqlParameter("areaCode", area.AreaCode);
            SqlParameter parmName = new SqlParameter("areaName", area.AreaName);
            SqlParameter parmSpell = new SqlParameter("spell", area.Spell);
            SqlParameter parmWbx = new SqlParameter("wbx", area.Wbx);
            SqlParameter[] parm = {parmCode, parmName, parmSpell, parmWbx };

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddRange(parm);

            bool flag = false;
            if (con.State == ConnectionState.Closed) con.Open();
            try
            {
                // The result is false when no row with the given code was updated.
                if (cmd.ExecuteNonQuery() > 0)
                {
                    flag = true;
                }
            }
            finally
            {
                con.Close();
            }
            return flag;
        }


        public bool ModifyState(string code, string sta)
        {
            SqlCommand cmd = new SqlCommand("proc_ModifyAreaState", con);
            SqlParameter parmCode = new SqlParameter("areaCode", code);
            // The state text is passed through unchanged, with no check on its value.
            SqlParameter parmState = new SqlParameter("state", sta);
            SqlParameter[] parm = { parmCode, parmState};

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddRange(parm);

            bool flag = false;
            if (con.State == ConnectionState.Closed) con.Open();
            try
            {
                if (cmd.ExecuteNonQuery() > 0)
                {
                    flag = true;
                }
            }
            finally
            {
                con.Close();
            }
            return flag;
        }




        //        添加区域资料：
        //返回值：成功执行时返回true,失败则返回false
        //方法名：AddArea(Area area)         
        public bool AddArea(Area area)
        {
            SqlCommand cmd = new SqlCommand("proc_AddArea", con);  //使用存储过程

            SqlParameter parmCode = new SqlParameter("areaCode", area.AreaCode);
            parmCode.Direction = ParameterDirection.Input;

            SqlParameter parmName = new SqlParameter("areaName", area.AreaName);
            parmName.Direction = ParameterDirection.Input;

            SqlParameter parmSpell = new SqlParameter("spell", area.Spell);
            parmSpell.Direction = ParameterDirection.Input;

            SqlParameter parmWbx = new SqlParameter("wbx", area.Wbx);
            parmWbx.Direction = ParameterDirection.Input;


            SqlParameter[] parm = { parmCode, parmName, parmSpell, parmWbx };
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddRange(parm);

            bool flag = false;
            if (con.State == ConnectionState.Closed) con.Open();
            try
            {
                // The result is true only when the insert reports at least one affected row.
                if (cmd.ExecuteNonQuery() > 0)
                {
                    flag = true;
                }
            }
            finally
            {
                con.Close();
            }
            return flag;


        }

        //方法说明：查询区域编码是否有重复
        public bool IsExistsAreaCode(string areaCode)
        {
            SqlParameter parm = new SqlParameter("areaCode", areaCode);
            // This refers to MainForm.con directly, which is the same object as the con field.
            SqlCommand cmd = new SqlCommand("proc_IsExists", MainForm.con);
            cmd.Parameters.Add(parm);
            cmd.CommandType = CommandType.StoredProcedure;    //使用存储过程

            if (MainForm.con.State == ConnectionState.Closed) MainForm.con.Open();
            // ExecuteScalar returns the first column of the first row, which is parsed through its
            // text. For example, a result of 2 becomes num = 2 and returns true, while 0 returns
            // false.
            int num = int.Parse(cmd.ExecuteScalar().ToString());  //执行存储过程时，返回一个记录值
            // This close is not in a finally block, so it runs only if the scalar call and the
            // parse both succeed.
            MainForm.con.Close();
            if (num > 0)
            {
                return true;
            }
            return false;
        }
    }
}
