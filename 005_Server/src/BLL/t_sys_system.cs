/*
 * Wraps the data-access class of the same name with no logic of its own. Each call is passed to
 * one DAL instance per object, and most operations come in two forms, with and without a
 * caller-supplied transaction.
 */
namespace Server.BLL
{
    using Server.DAL;
    using Server.Model;
    using System.Collections.Generic;
    using System.Data.Common;

    public class t_sys_system
    {
        /// <summary>
        /// Each business object creates and keeps its own DAL instance. It is readonly, so the
        /// instance is never swapped out.
        /// </summary>
        private readonly Server.DAL.t_sys_system dal = new Server.DAL.t_sys_system();

        public void Add(Server.Model.t_sys_system model)
        {
            this.dal.Add(model);
        }

        public void Add(DbTransaction trans, Server.Model.t_sys_system model)
        {
            this.dal.Add(trans, model);
        }

        public void Delete(string sys_var_id)
        {
            this.dal.Delete(sys_var_id);
        }

        public void Delete(DbTransaction trans, string sys_var_id)
        {
            this.dal.Delete(trans, sys_var_id);
        }

        public bool Exists(string sys_var_id)
        {
            return this.dal.Exists(sys_var_id);
        }

        public Server.Model.t_sys_system GetModel(string sys_var_id)
        {
            return this.dal.GetModel(sys_var_id);
        }

        public Server.Model.t_sys_system GetModel(DbTransaction trans, string sys_var_id)
        {
            return this.dal.GetModel(trans, sys_var_id);
        }

        public List<Server.Model.t_sys_system> GetList()
        {
            return this.dal.GetList();
        }

        public void Update(Server.Model.t_sys_system model)
        {
            this.dal.Update(model);
        }

        /// <summary>
        /// Unlike the overload without a transaction, this one passes the DAL's int result back to
        /// the caller.
        /// </summary>
        public int Update(DbTransaction trans, Server.Model.t_sys_system model)
        {
            return this.dal.Update(trans, model);
        }
    }
}
