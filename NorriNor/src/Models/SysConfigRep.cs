namespace NorriNor.Models
{
    /// <summary>
    /// The server's configuration message (OptionalMessageEnum.GetConfiguration): the addresses of
    /// the web pages and of the web API calls.
    /// </summary>
    public class SysConfigRep
    {
        public ServerUrl server_url { get; set; }

        public SysConfig sys_config { get; set; }

        public class ServerUrl
        {
            public string page_invoice_print { get; set; }

            public string page_pay_apply { get; set; }

            public string server_common { get; set; }

            public string url_data_report { get; set; }

            public string url_res_img { get; set; }

            public string url_upgrade { get; set; }
        }

        public class SysConfig
        {
            public string api_del_sync_cnf_log { get; set; }

            public string api_download_cnf_details { get; set; }

            public string api_exit_roombook { get; set; }

            public string api_get_addrbook { get; set; }

            public string api_join_addrbook { get; set; }

            public string api_qry_cnf_details { get; set; }

            public string api_qry_myIfBatch { get; set; }

            public string api_qry_myIf_v2 { get; set; }

            public string api_qry_roombook { get; set; }

            public string api_qry_roombook_schedule_v2 { get; set; }

            public string api_qry_sync_cnf_log { get; set; }

            public string api_quit_addrbook { get; set; }

            public string api_roombook_del { get; set; }

            public string api_roombook_set { get; set; }

            public string api_set_myif { get; set; }

            public string api_share_apply { get; set; }

            public string url_room_share { get; set; }
        }
    }
}
