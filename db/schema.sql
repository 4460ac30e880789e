-- Practice database schema (MySQL/MariaDB) for the programs in this tree: every table the code reads or writes in its own database.
-- Derived from the code: column names from its INSERT/UPDATE/SELECT/WHERE strings and NORMETOObject column lists, types from those lists,
-- the reader calls (GetInt32, getDate, ...) and the column names; tables the code creates itself are as its CREATE TABLE strings say.

CREATE TABLE IF NOT EXISTS `abbcat` (
  `prd_id` VARCHAR(255),
  `upc` TEXT,
  `man` TEXT,
  `series` TEXT,
  `stype` VARCHAR(255),
  `units` TEXT,
  `unit_id` VARCHAR(255),
  `bc` TEXT,
  `diam` TEXT,
  `addi` TEXT,
  `axis` TEXT,
  `color` TEXT,
  `cyl` TEXT,
  `sph` TEXT,
  `descr` TEXT
);

CREATE TABLE IF NOT EXISTS `abblink` (
  `billcode` VARCHAR(255),
  `man` TEXT,
  `series` TEXT,
  `stype` TEXT
);

CREATE TABLE IF NOT EXISTS `admin_file` (
  `fid` INT NOT NULL AUTO_INCREMENT,
  `type` INT,
  `datet` DATETIME,
  `data` LONGBLOB,
  `status` INT DEFAULT 1,
  PRIMARY KEY (`fid`)
);

CREATE TABLE IF NOT EXISTS `aims_log` (
  `logid` INT NOT NULL AUTO_INCREMENT,
  `dt` DATETIME,
  `host` TEXT,
  `empid` INT,
  `notes` TEXT,
  PRIMARY KEY (`logid`)
);

CREATE TABLE IF NOT EXISTS `alerts` (
  `alertid` INT NOT NULL AUTO_INCREMENT,
  `text` TEXT,
  `patPage` INT,
  `billPage` INT,
  `schedPage` INT,
  `recPage` INT,
  `acctid` INT,
  PRIMARY KEY (`alertid`)
);

CREATE TABLE IF NOT EXISTS `api_security_token` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `empid` INT,
  `acctid` INT,
  `effective_start_datetime` DATETIME,
  `effective_end_datetime` DATETIME,
  `token` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `application_location` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `computer_name` VARCHAR(255),
  `app_type` INT,
  `win_app_type` INT,
  `version` TEXT,
  `version_number` BIGINT,
  `version_other` TEXT,
  `path` TEXT,
  `exe_file_name` VARCHAR(255),
  `exe_file_extension` TEXT,
  `service_name` VARCHAR(255),
  PRIMARY KEY (`id`)
);

-- as created by the code (011_NORMETOlibs/src/DataBean.5.cs)
CREATE TABLE IF NOT EXISTS appt_log (  fpid int(10) unsigned NOT NULL default '0',  acctid int(10) unsigned NOT NULL default '0',  logid int(10) unsigned NOT NULL auto_increment,  day date default NULL,  dtime time default NULL,  type tinyint(3) unsigned default NULL,  notes varchar(200) default NULL,  empid int(11) default NULL,  PRIMARY KEY  (acctid,fpid,logid)) ENGINE=MyISAM;

CREATE TABLE IF NOT EXISTS `appt_waitlist` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `acctid` INT,
  `locid` INT,
  `notes` TEXT,
  `primcontact` TEXT,
  `xml` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `appts` (
  `deleted` TINYINT(1),
  `reschedid` INT,
  `mdate` DATE,
  `last_updated` DATETIME,
  `schedid` INT NOT NULL AUTO_INCREMENT,
  `empid` INT,
  `acctid` INT,
  `eppointid` INT,
  `ws_updated` DATETIME,
  `si` TINYINT(1),
  `locid` INT,
  `xml` TEXT,
  `type` INT,
  `fpid` INT,
  `showed` TINYINT(1),
  `mtime` TIME,
  `signedout` TINYINT(1),
  `yearout` TINYINT(1),
  `discharge_disp` TEXT,
  `room` TEXT,
  `roomtime` DATETIME,
  `hash` TEXT,
  `created_date` DATETIME,
  `ecl_imw_visit_id` TEXT,
  `ecl_imw_submitted` TINYINT(1),
  `ecl_imw_appt_action` INT,
  `ecl_imw_appt_data` LONGBLOB,
  `mi7_hl7_appt_id` TEXT,
  PRIMARY KEY (`schedid`)
);

CREATE TABLE IF NOT EXISTS `audit_log` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `empid` INT,
  `locid` INT,
  `date` DATETIME,
  `source_type` INT,
  `computer_name` VARCHAR(255),
  `hash` TEXT,
  `complete` TINYINT(1),
  `description` TEXT,
  `pre_data` LONGBLOB,
  `pre_data_diff` TEXT,
  `post_data` LONGBLOB,
  `post_data_diff` TEXT,
  `increment_count` INT,
  `prev_id` BIGINT,
  `prev_table_number` BIGINT,
  `table_name` VARCHAR(255),
  `table_number` BIGINT,
  `data_type_enum` INT,
  `data_type_list` TEXT,
  `sub_data_type_list` TEXT,
  `view_type` INT,
  `view_type_2` INT,
  `action_type` INT,
  `acctid` INT,
  `acctid_list` TEXT,
  `all_patients` TINYINT(1),
  `data_id` BIGINT,
  `data_id_2` BIGINT,
  `data_id_3` BIGINT,
  `data_date` DATETIME,
  `data_date_list` TEXT,
  `sql_command` TEXT,
  `change_to_user_priv` TINYINT(1),
  `data_zipped` TINYINT(1),
  `data_setup_version_number` INT,
  `data_cleanup_version_number` INT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `audit_log_status` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `empid` INT,
  `locid` INT,
  `date` DATETIME,
  `source_type` INT,
  `computer_name` VARCHAR(255),
  `hash` TEXT,
  `complete` TINYINT(1),
  `description` TEXT,
  `pre_data` LONGBLOB,
  `pre_data_diff` TEXT,
  `post_data` LONGBLOB,
  `post_data_diff` TEXT,
  `disabled` TINYINT(1),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `authlogs` (
  `acctid` INT,
  `logid` INT,
  `datet` DATETIME,
  `data` LONGBLOB
);

CREATE TABLE IF NOT EXISTS `bill_mod2` (
  `modid` INT,
  `descr` TEXT
);

CREATE TABLE IF NOT EXISTS `billing` (
  `descr` TEXT,
  `billid` VARCHAR(255),
  `procid` VARCHAR(255),
  `t_type` VARCHAR(255),
  `t_group` TEXT,
  `time` TIME,
  `taxable` TEXT,
  `rslip` TEXT,
  `xml` TEXT,
  `optician` TEXT,
  `full_exam` TEXT,
  `frame` TEXT,
  `place` TEXT,
  `type` INT,
  `misc` INT,
  `footer` TEXT,
  `modifiers` TEXT,
  `diags` TEXT,
  `quant` TEXT,
  `deleted` TINYINT(1),
  `includehl7` TEXT,
  `tax2` TEXT,
  `code` VARCHAR(255),
  `diag` TEXT
);

CREATE TABLE IF NOT EXISTS `cad_audit_log` (
  `date` DATETIME,
  `CAD_Type_id` INT,
  `action` INT,
  `service_user_id` VARCHAR(255),
  `end_user_id` VARCHAR(255),
  `transaction_id` VARCHAR(255),
  `response_id` VARCHAR(255),
  `request_message` TEXT,
  `response_message` TEXT,
  `success` TEXT,
  `error_message` TEXT
);

-- as created by the code (011_NORMETOlibs/src/DataBean.5.cs)
CREATE TABLE IF NOT EXISTS cl_log (acctid int unsigned,fpid int unsigned,logid int unsigned auto_increment,day date,dtime time,type tinyint unsigned,notes varchar(200),empid int,primary key (acctid,fpid,logid)) ENGINE=MyISAM;

CREATE TABLE IF NOT EXISTS `clinical_note` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `empid` INT,
  `acctid` INT,
  `date` DATETIME,
  `type` INT,
  `note` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `clinicald` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `active` INT,
  `name` VARCHAR(255),
  `criteria` TEXT,
  `source` TEXT,
  `users` INT,
  `notification` TEXT,
  `citation` TEXT,
  `fund` TEXT,
  `rev` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `clorderlog` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `cattype` VARCHAR(255),
  `date` DATETIME,
  `xml` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `clrx_notes` (
  `xml` TEXT,
  `acctid` INT,
  `medical_record_date` DATE
);

CREATE TABLE IF NOT EXISTS `clxcat` (
  `prd_id` VARCHAR(255),
  `upc` TEXT,
  `man` TEXT,
  `series` TEXT,
  `stype` VARCHAR(255),
  `bc` TEXT,
  `diam` TEXT,
  `addi` TEXT,
  `axis` TEXT,
  `color` TEXT,
  `cyl` TEXT,
  `sph` TEXT,
  `descr` TEXT,
  `rd` TEXT,
  `seriesid` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `clxlink` (
  `man` TEXT,
  `series` TEXT,
  `stype` TEXT,
  `billcode` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `cniframes` (
  `upc` BIGINT,
  `frame_is_deleted` TINYINT(1),
  `cniframeid` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `quantity` INT,
  `xml` TEXT
);

CREATE TABLE IF NOT EXISTS `cnilabs` (
  `manid` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` VARCHAR(255),
  `xml` TEXT
);

CREATE TABLE IF NOT EXISTS `cnimanufacturers` (
  `manid` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` VARCHAR(255),
  `xml` TEXT
);

CREATE TABLE IF NOT EXISTS `cnivendors` (
  `manid` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` VARCHAR(255),
  `xml` TEXT
);

CREATE TABLE IF NOT EXISTS `comments` (
  `acctid` INT,
  `commentid` INT NOT NULL AUTO_INCREMENT,
  `day` DATE,
  `comment` TEXT,
  `type` INT,
  `xml` TEXT,
  PRIMARY KEY (`commentid`)
);

CREATE TABLE IF NOT EXISTS `comp_log` (
  `ip` TEXT,
  `page` INT,
  `acctid` INT,
  `day` DATE,
  `empid` INT
);

CREATE TABLE IF NOT EXISTS `companies_other` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `company` (
  `comp_name` VARCHAR(255),
  `address` TEXT,
  `npi` VARCHAR(255),
  `phone` VARCHAR(255),
  `password` TEXT,
  `taxid` TEXT,
  `medgroup` TEXT,
  `mpassword` TEXT,
  `over_disc` INT,
  `stax2` INT,
  `regemp` TEXT,
  `limemp` TEXT,
  `mastemp` TEXT,
  `log` INT,
  `security` INT,
  `hcfa_zero` INT,
  `xml` TEXT,
  `logo` LONGBLOB
);

CREATE TABLE IF NOT EXISTS `company_status_log` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `gartelix_id` INT,
  `computer_name` VARCHAR(255),
  `log_text` TEXT,
  `enabled_hie_type_list` TEXT,
  `disabled_hie_type_list` TEXT,
  `hie_service_action_not_complete_count` BIGINT,
  `hie_service_action_complete_count` BIGINT,
  `hie_service_action_not_upload_complete_count` BIGINT,
  `hie_service_action_upload_complete_count` BIGINT,
  `hie_service_action_last_last_modified_date` DATETIME,
  `ini_file_hl7service_enabled` TINYINT(1),
  `hie_type` INT,
  `name` VARCHAR(255),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `contorders` (
  `orderdt` DATE,
  `acctid` INT,
  `orderid` INT NOT NULL AUTO_INCREMENT,
  `duedt` DATE,
  `xml` TEXT,
  `status` VARCHAR(255),
  `locid` INT,
  `reorderdate` DATETIME,
  `last_updated` DATETIME,
  `createdt` DATE,
  `cldeleted` TINYINT(1) NOT NULL DEFAULT 0,
  `dispensed_date` DATETIME,
  PRIMARY KEY (`orderid`)
);

CREATE TABLE IF NOT EXISTS `cpmcounter` (
  `counter` BIGINT UNSIGNED NOT NULL DEFAULT 0,
  `type` VARCHAR(64) NOT NULL,
  PRIMARY KEY (`type`)
);

CREATE TABLE IF NOT EXISTS `cpmmessage_im_thread_member_v2` (
  `thread_table_number` BIGINT,
  `thread_id` BIGINT,
  `entity_type` INT,
  `empid` INT,
  `computer_name` VARCHAR(255),
  `last_modified_datetime` DATETIME
);

CREATE TABLE IF NOT EXISTS `cpmmessage_im_thread_user_action_v2` (
  `thread_table_number` BIGINT,
  `thread_id` BIGINT,
  `entity_type` INT,
  `empid` INT,
  `computer_name` VARCHAR(255),
  `action_type` INT
);

CREATE TABLE IF NOT EXISTS `cpmmessage_im_thread_v2` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `description` TEXT,
  `lock_members` TINYINT(1),
  `creating_empid` INT,
  `creating_computer_name` VARCHAR(255),
  `complete` TINYINT(1),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `cpmmessage_im_user_action_v2` (
  `message_table_number` BIGINT,
  `message_id` BIGINT,
  `entity_type` INT,
  `empid` INT,
  `computer_name` VARCHAR(255),
  `action_type` INT
);

CREATE TABLE IF NOT EXISTS `cpmmessage_im_v2` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `thread_table_number` BIGINT,
  `thread_id` BIGINT,
  `creating_empid` INT,
  `creating_computer` TEXT,
  `from_entity_type` INT,
  `from_empid` INT,
  `from_computer_name` VARCHAR(255),
  `notes` TEXT,
  `sent_datetime` DATETIME,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `cpmmessage_mail_member_v2` (
  `message_table_number` BIGINT,
  `message_id` BIGINT,
  `entity_type` INT,
  `empid` INT,
  `computer_name` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `cpmmessage_mail_thread_v2` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `description` TEXT,
  `lock_members` TINYINT(1),
  `creating_empid` INT,
  `creating_computer_name` VARCHAR(255),
  `complete` TINYINT(1),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `cpmmessage_mail_user_action_v2` (
  `message_table_number` BIGINT,
  `message_id` BIGINT,
  `entity_type` INT,
  `empid` INT,
  `computer_name` VARCHAR(255),
  `action_type` INT
);

CREATE TABLE IF NOT EXISTS `cpmmessage_mail_v2` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `thread_table_number` BIGINT,
  `thread_id` BIGINT,
  `creating_empid` INT,
  `creating_computer` TEXT,
  `from_entity_type` INT,
  `from_empid` INT,
  `from_computer_name` VARCHAR(255),
  `is_draft` TINYINT(1),
  `urgency` INT,
  `notes` TEXT,
  `sent_datetime` DATETIME,
  `receiving_empid_list` TEXT,
  `receiving_empid_cc_list` TEXT,
  `receiving_empid_bcc_list` TEXT,
  `receiving_computer_name_list` TEXT,
  `receiving_computer_name_cc_list` TEXT,
  `receiving_computer_name_bcc_list` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `cpmmessage_thread` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `type` INT,
  `remove_list` TEXT,
  `ported_to_version` INT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `cpmmessages` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `thread_id` BIGINT,
  `thread_type` INT,
  `creating_empid` INT,
  `creating_computer` TEXT,
  `is_draft` TINYINT(1),
  `urgency` INT,
  `notes` TEXT,
  `sent_datetime` DATETIME,
  `last_modified_date` DATETIME,
  `ported_to_version` INT,
  `from_empids` TEXT,
  `receiving_empids` TEXT,
  `deleted_empids` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `cpmupdates` (
  `expire_date` DATE,
  `gartelixid` INT,
  `sharemr` INT,
  `sharepl` INT,
  `share_notes` TEXT,
  `requestbeta` INT,
  `promptupdate` INT,
  `sendemail` INT,
  `email` VARCHAR(255),
  `cversion` TEXT,
  `license_type` INT
);

CREATE TABLE IF NOT EXISTS `customer_analytics` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `last_sync_datetime` DATETIME,
  `emp_count` INT,
  `patient_count` INT,
  `location_count` INT,
  `clearing_house_name` VARCHAR(255),
  `claim_count` INT,
  `abb_order_count` INT,
  `ogp_order_count` INT,
  `wis_order_count` INT,
  `ccproc_enabled` TINYINT(1),
  `ccproc_total_charged` BIGINT,
  `third_party_name` VARCHAR(255),
  `third_party_satisfied` CHAR(1),
  `third_party_enabled` TINYINT(1),
  `allscripts_dr_w_account_count` INT,
  `direct_email_enabled` TINYINT(1),
  `tab_enabled` TINYINT(1),
  `vsp_enabled` TINYINT(1),
  `dvi_enabled` TINYINT(1),
  `vw_enabled` TINYINT(1),
  `use_new_passwords` TINYINT(1),
  `frame_order_count` INT,
  `cl_order_count` INT,
  `status_dt_data` LONGBLOB,
  `instant_messaging_enabled` TINYINT(1),
  `aoa_more_integration_enabled` TINYINT(1),
  `ohp_integration_enabled` TINYINT(1),
  `khie_integration_enabled` TINYINT(1),
  `myhealth_integration_enabled` TINYINT(1),
  `ccproc_tsys_enabled` TINYINT(1),
  `ccproc_tsys_total_charged` BIGINT,
  `ccproc_usaepay_enabled` TINYINT(1),
  `ccproc_usaepay_total_charged` BIGINT,
  `ccproc_xpresslink_enabled` TINYINT(1),
  `ccproc_xpresslink_total_charged` BIGINT,
  `insurance_cc_total_charged` BIGINT,
  `timeclock_enabled` TINYINT(1),
  `cl_ordering_abb_enabled` TINYINT(1),
  `cl_ordering_edr_enabled` TINYINT(1),
  `cl_ordering_oogp_enabled` TINYINT(1),
  `cl_ordering_wisvis_enabled` TINYINT(1),
  `eyecore_enabled` TINYINT(1),
  `billflash_enabled` TINYINT(1),
  `zeiss_forum_enabled` TINYINT(1),
  `eyecarrot_enabled` TINYINT(1),
  `lensferry_enabled` TINYINT(1),
  `codesafe_enabled` TINYINT(1),
  `eyecare_live_enabled` TINYINT(1),
  `dbtb_info_anlt_coll_data` LONGBLOB,
  `table_status_dt_data` LONGBLOB,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `customer_analytics_action_local` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `empid` INT,
  `category` INT,
  `sub_category` INT,
  `xml_str` TEXT,
  `date` DATETIME,
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `uploaded` TINYINT(1),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `customer_analytics_granular_bymonth_local` (
  `category` INT,
  `sub_category` INT,
  `month` INT,
  `year` INT,
  `num_value` BIGINT,
  `complete` TINYINT(1),
  `date` DATETIME,
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME
);

CREATE TABLE IF NOT EXISTS `customer_analytics_survey_by_emp_and_day_local` (
  `empid` INT,
  `category` INT,
  `sub_category` INT,
  `year` INT,
  `month` INT,
  `day` INT,
  `num_value` BIGINT,
  `free_text_value` TEXT,
  `xml_str` TEXT,
  `uploaded` TINYINT(1),
  `date` DATETIME,
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME
);

CREATE TABLE IF NOT EXISTS `database_correction_log` (
  `type` INT,
  `ver_num` INT
);

CREATE TABLE IF NOT EXISTS `deleted_row_info` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `item_type` BIGINT,
  `item_table_index` BIGINT,
  `item_id` BIGINT,
  `item_patient_acctid` BIGINT,
  `item_sub_type` BIGINT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `diag_code` (
  `code` VARCHAR(255),
  `diag` TEXT,
  `search` INT,
  `rslip` INT,
  `xml` TEXT
);

CREATE TABLE IF NOT EXISTS `diag_code_icd10` (
  `code` VARCHAR(255),
  `diag` TEXT,
  `search` INT,
  `rslip` INT,
  `xml` TEXT
);

CREATE TABLE IF NOT EXISTS `directemail` (
  `directid` INT,
  `locid` INT,
  `uid` BIGINT,
  `data` LONGBLOB,
  `acctid` INT,
  `ported_to_version` INT
);

CREATE TABLE IF NOT EXISTS `directmail_contact` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `email_address` TEXT,
  `fax_number` TEXT,
  `last_name` VARCHAR(255),
  `first_name` VARCHAR(255),
  `middle_name` VARCHAR(255),
  `prefix_name` VARCHAR(255),
  `suffix_name` VARCHAR(255),
  `company_name` VARCHAR(255),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `directmail_message` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `originating_application` INT,
  `acctid` INT,
  `creating_empid` INT,
  `is_draft` TINYINT(1),
  `is_sent` TINYINT(1),
  `attachment_imported` TINYINT(1),
  `date` DATETIME,
  `from_address` TEXT,
  `to_address` TEXT,
  `subject` TEXT,
  `body` TEXT,
  `patient_id` TEXT,
  `patient_first_name` VARCHAR(255),
  `patient_middle_name` VARCHAR(255),
  `patient_last_name` VARCHAR(255),
  `patient_gender` VARCHAR(255),
  `patient_birth_date` DATE,
  `patient_zip` VARCHAR(255),
  `complete` TINYINT(1),
  `message_attachment_ident_data` LONGBLOB,
  `is_request_for_soc_ccd` TINYINT(1),
  `soc_ccd_is_attached` TINYINT(1),
  `delivery_confirmed` TINYINT(1),
  `stat_scan_performed_version_num` INT,
  `stat_scan_result_count_ccda` INT,
  `stat_scan_result_count_summ_of_eps_note` INT,
  `directmail_id` TEXT,
  `uid` BIGINT,
  `message_resource_data` LONGBLOB,
  `message_reference_list_data` LONGBLOB,
  PRIMARY KEY (`id`),
  KEY `Index_1` (`originating_application`, `directmail_id`(255), `complete`),
  KEY `Index_2` (`from_address`(255)),
  KEY `Index_3` (`date`),
  KEY `Index_4` (`insert_guid`)
);

CREATE TABLE IF NOT EXISTS `directmail_message_attachment` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `message_table_number` BIGINT,
  `message_id` BIGINT,
  `document_title` TEXT,
  `document_description` TEXT,
  `file_name` VARCHAR(255),
  `size_in_bytes` BIGINT,
  `file_created_datetime` DATETIME,
  `complete` TINYINT(1),
  `directmail_id` TEXT,
  PRIMARY KEY (`id`),
  KEY `Index_1` (`message_table_number`, `message_id`, `complete`),
  KEY `Index_2` (`insert_guid`)
);

CREATE TABLE IF NOT EXISTS `directmail_message_attachment_data` (
  `message_attachment_table_number` BIGINT,
  `message_attachment_id` BIGINT,
  `order_id` BIGINT,
  `size_in_bytes` BIGINT,
  `complete` TINYINT(1),
  `file_data` LONGBLOB,
  PRIMARY KEY (`message_attachment_table_number`, `message_attachment_id`, `order_id`)
);

CREATE TABLE IF NOT EXISTS `directmail_message_log` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `created_datetime` DATETIME,
  `message_table_number` BIGINT,
  `message_id` BIGINT,
  `empid` INT,
  `acctid` INT,
  `log_message` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `directmail_message_reference` (
  `message_table_number` BIGINT,
  `message_id` BIGINT,
  `to_address` TEXT,
  `delivery_status` INT,
  `directmail_id` TEXT,
  PRIMARY KEY (`message_table_number`, `message_id`, `to_address`(255)),
  KEY `Index_1` (`directmail_id`(255), `to_address`(255))
);

CREATE TABLE IF NOT EXISTS `directmail_message_to_address` (
  `message_table_number` BIGINT,
  `message_id` BIGINT,
  `to_address` TEXT,
  `complete` TINYINT(1),
  PRIMARY KEY (`message_table_number`, `message_id`, `to_address`(255)),
  KEY `Index_1` (`to_address`(255), `complete`)
);

CREATE TABLE IF NOT EXISTS `directmail_message_user_action` (
  `message_table_number` BIGINT,
  `message_id` BIGINT,
  `action_type` INT,
  `user_type` INT,
  `direct_address` TEXT,
  `empid` INT,
  PRIMARY KEY (`message_table_number`, `message_id`, `user_type`, `empid`, `action_type`),
  KEY `Index_1` (`message_table_number`, `message_id`)
);

CREATE TABLE IF NOT EXISTS `divcat` (
  `upc` TEXT,
  `man` TEXT,
  `series` TEXT,
  `stype` VARCHAR(255),
  `bc` TEXT,
  `diam` TEXT,
  `addi` TEXT,
  `axis` TEXT,
  `color` TEXT,
  `cyl` TEXT,
  `sph` TEXT,
  `descr` TEXT,
  `rd` TEXT,
  `seriesid` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `dvi` (
  `xml` TEXT,
  `manid` INT
);

CREATE TABLE IF NOT EXISTS `edrcat` (
  `prd_id` VARCHAR(255),
  `upc` TEXT,
  `man` TEXT,
  `series` TEXT,
  `stype` VARCHAR(255),
  `bc` TEXT,
  `diam` TEXT,
  `addi` TEXT,
  `axis` TEXT,
  `color` TEXT,
  `cyl` TEXT,
  `sph` TEXT,
  `descr` TEXT,
  `rd` TEXT,
  `seriesid` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `edrlink` (
  `man` TEXT,
  `series` TEXT,
  `stype` TEXT,
  `billcode` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `ehr_file` (
  `fid` INT NOT NULL AUTO_INCREMENT,
  `acctid` INT,
  `type` INT,
  `datet` DATETIME,
  `data` LONGBLOB,
  `last_modified_datetime` DATETIME,
  `empid` INT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `locid` INT,
  `ident_pat_edu_rsrc` TINYINT(1),
  `ident_pat_edu_rsrc_datetime` DATETIME,
  `uploaded_pat` TINYINT(1),
  `uploaded_pat_datetime` DATETIME,
  PRIMARY KEY (`fid`)
);

CREATE TABLE IF NOT EXISTS `email` (
  `server` TEXT,
  `auth` INT,
  `username` VARCHAR(255),
  `password` TEXT,
  `fromname` VARCHAR(255),
  `fromemail` VARCHAR(255),
  `emailid` INT NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`emailid`)
);

CREATE TABLE IF NOT EXISTS `employees` (
  `empid` INT NOT NULL AUTO_INCREMENT,
  `xml` TEXT,
  `active` TINYINT(1),
  `last_login_datetime` DATETIME,
  `last_updated` DATETIME,
  `signature` TEXT,
  `insert_guid` VARCHAR(255),
  `api_user` INT NOT NULL DEFAULT 0,
  PRIMARY KEY (`empid`)
);

CREATE TABLE IF NOT EXISTS `empsched` (
  `empid` INT,
  `day` DATE,
  `locid` INT,
  `xml` TEXT,
  `estype` INT,
  `created_date` DATETIME,
  `last_modified_date` DATETIME
);

CREATE TABLE IF NOT EXISTS `empschedday` (
  `empid` INT,
  `day` DATE,
  `locid` INT,
  `esdtype` INT,
  `xml` TEXT,
  `created_date` DATETIME,
  `last_modified_date` DATETIME,
  `status` INT
);

CREATE TABLE IF NOT EXISTS `emptimeclock` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `empid` INT,
  `locid` INT,
  `day` DATE,
  `status_xml` TEXT,
  PRIMARY KEY (`id`)
);

-- as created by the code (011_NORMETOlibs/src/DataBean.5.cs)
CREATE TABLE IF NOT EXISTS eppointment (xml text not null, last_updated datetime);

CREATE TABLE IF NOT EXISTS `eyecarrot` (
  `empid` INT NOT NULL,
  `data` TEXT,
  PRIMARY KEY (`empid`)
);

CREATE TABLE IF NOT EXISTS `fhir_server_user_local` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `user_type` INT,
  `user_id` INT,
  `username` VARCHAR(255),
  `email` VARCHAR(255),
  `sent_email` TINYINT(1),
  `datet` DATETIME,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `file_users_checked_log` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `acctid` INT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `file_users_local` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `acctid` INT,
  `datet` DATETIME,
  `user_type` INT,
  `refid` INT,
  `username` VARCHAR(255),
  `notes` TEXT,
  `email` VARCHAR(255),
  `sent_email` TINYINT(1),
  `patient_last_name` VARCHAR(255),
  `patient_first_name` VARCHAR(255),
  `birthday` DATE,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `forum_settings` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `use_one_account` TINYINT(1),
  `xml` TEXT,
  `accession_number` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `forum_user` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `ralnedor_empid` INT,
  `enabled` TINYINT(1),
  `is_main_account` TINYINT(1),
  `username` VARCHAR(255),
  `password` TEXT,
  PRIMARY KEY (`id`)
);

-- as created by the code (011_NORMETOlibs/src/DataBean.5.cs)
CREATE TABLE IF NOT EXISTS fp_log (acctid int unsigned,fpid int unsigned,logid int unsigned auto_increment,day date,dtime time,type tinyint unsigned,notes varchar(200),empid int,primary key (acctid,fpid,logid)) ENGINE=MyISAM;

CREATE TABLE IF NOT EXISTS `frame_for_vsp` (
  `ffv` INT,
  `fpid` INT,
  `acctid` INT
);

CREATE TABLE IF NOT EXISTS `framepage` (
  `acctid` INT,
  `fpid` INT NOT NULL AUTO_INCREMENT,
  `day` DATE,
  `xml` TEXT,
  `dday` DATE,
  `status` VARCHAR(255),
  `expected` DATE,
  `locid` INT,
  `fpdeleted` TINYINT(1),
  PRIMARY KEY (`fpid`)
);

CREATE TABLE IF NOT EXISTS `frameupccd` (
  `style` TEXT,
  `collection` TEXT,
  `color` TEXT,
  `eye` TEXT,
  `upc` TEXT,
  `fpcid` BIGINT,
  `man` TEXT,
  `material` TEXT,
  `pg` TEXT,
  `dbl` TEXT,
  `tmpls` TEXT,
  `a` TEXT,
  `b` TEXT,
  `ed` TEXT,
  `fcwprice` TEXT,
  `lcolor` TEXT,
  `bridge` TEXT,
  `edangle` TEXT,
  `circ` TEXT,
  `gender` VARCHAR(255),
  `age` TEXT,
  `rt` TEXT,
  `fshape` TEXT,
  `country` TEXT,
  `mansku` TEXT,
  `year` INT,
  `frameid` VARCHAR(255),
  `color_code` VARCHAR(255),
  `lcolor_code` VARCHAR(255),
  `fprice` TEXT,
  `fthprice` TEXT,
  `ftpprice` TEXT,
  `brand` TEXT,
  `status` VARCHAR(255),
  `new_fr` TEXT,
  `pchanged` TEXT
);

CREATE TABLE IF NOT EXISTS `hcfa_data` (
  `invoiceid` INT,
  `insid` INT,
  `day` DATE,
  `xml` TEXT,
  `batch` TINYINT(1)
);

CREATE TABLE IF NOT EXISTS `hcfa_print` (
  `invoiceid` INT,
  `insid` INT,
  `print_num` INT,
  `day` DATE,
  `ptype` INT,
  `batchid` INT,
  `notes` TEXT,
  `acctid` INT,
  `empid` INT
);

CREATE TABLE IF NOT EXISTS `hippadisc` (
  `acctid` INT,
  `counter` INT,
  `datetime` DATETIME,
  `purpose` TEXT,
  `what` TEXT,
  `towhom` TEXT,
  `empid` INT
);

CREATE TABLE IF NOT EXISTS `hl7_entity` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `local_or_webserver_id` BIGINT,
  `local_or_webserver_table_index` BIGINT,
  `gartelix_id` INT,
  `patient_acctid` INT,
  `provider_empid` INT,
  `creating_ralnedor_empid` INT,
  `creating_computer_name` VARCHAR(255),
  `created_date` DATETIME,
  `last_modified_ralnedor_empid` INT,
  `last_modified_computer_name` VARCHAR(255),
  `last_modified_date` DATETIME,
  `name` VARCHAR(255),
  `transmission_type` INT,
  `entity_type` INT,
  `active` TINYINT(1),
  `service_unique_id` VARCHAR(255),
  `ralnedor_item_id` INT,
  `ralnedor_item_table_index` BIGINT,
  `complete` TINYINT(1),
  `upload_complete` TINYINT(1),
  `hie_type` INT,
  `set_medrec_complete` TINYINT(1),
  `service_entity_id` BIGINT,
  `service_entity_table_index` BIGINT,
  `patient_entity_id` BIGINT,
  `patient_entity_table_index` BIGINT,
  `item_entity_id` BIGINT,
  `item_entity_table_index` BIGINT,
  `action_entity_id` BIGINT,
  `action_entity_table_index` BIGINT,
  `ralnedor_item_type` INT,
  `ralnedor_action_type` INT,
  `data_type_version_number` INT,
  `data_invalid` TINYINT(1),
  `xml` MEDIUMTEXT,
  `data1` LONGBLOB,
  `data2` LONGBLOB,
  `data1_zipped` TINYINT(1),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `hl7_record` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `acctid` INT,
  `locid` INT,
  `date` DATETIME,
  `type` INT,
  `hie_type` INT,
  `processed` TINYINT(1),
  `processing_error` TINYINT(1) NOT NULL DEFAULT 0,
  `processing_error_msg` TEXT,
  `patient_id` TEXT,
  `hl7_message_xml` TEXT,
  `status_list` TEXT,
  `assoc_info_list` TEXT,
  `msg_ctrl_id_list` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `hl7_submission` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `gartelix_id` INT,
  `patient_acctid` INT,
  `service_id` BIGINT,
  `service_table_number` BIGINT,
  `service_patient_id` BIGINT,
  `service_patient_table_number` BIGINT,
  `service_action_id` BIGINT,
  `service_action_table_number` BIGINT,
  `hie_type` INT,
  `submission_datetime` DATETIME,
  `submission_status` VARCHAR(255),
  `submission_error` TINYINT(1),
  `submission_file_name` VARCHAR(255),
  `submission_file_extension` TEXT,
  `submission_data_1` LONGBLOB,
  `response_datetime` DATETIME,
  `response_status` VARCHAR(255),
  `response_error` TINYINT(1),
  `response_file_name` VARCHAR(255),
  `response_file_extension` TEXT,
  `response_data_1` LONGBLOB,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `hlink_batch` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `data` LONGBLOB,
  `createDate` DATETIME,
  `CAD_Type_id` INT,
  `locid` INT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `hlink_codes` (
  `CAD_Type_id` INT,
  `CAD_Ins_id` INT,
  `Active` TINYINT(1),
  `xml` TEXT,
  `type` INT,
  `private_key` LONGBLOB,
  `code` VARCHAR(255),
  `description` TEXT,
  `start` DATETIME
);

CREATE TABLE IF NOT EXISTS `hlink_results` (
  `data` LONGBLOB,
  `createDate` DATETIME,
  `CAD_Type_id` INT,
  `locid` INT,
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `hlink_trans` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `CAD_Type_ID` INT,
  `transID` INT,
  `data` LONGBLOB,
  `createDate` DATETIME,
  `locid` INT,
  `is_deleted` TINYINT(1),
  `Status` VARCHAR(255),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `icdmap` (
  `code9` VARCHAR(255),
  `code10` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `ini_files` (
  `fid` INT NOT NULL AUTO_INCREMENT,
  `version` INT,
  `datet` DATETIME,
  `data` LONGBLOB,
  PRIMARY KEY (`fid`)
);

CREATE TABLE IF NOT EXISTS `ins_card_info` (
  `misc` INT,
  `acctid` INT
);

CREATE TABLE IF NOT EXISTS `insight_files` (
  `name` VARCHAR(255),
  `data` LONGBLOB
);

CREATE TABLE IF NOT EXISTS `insightpm` (
  `version` INT,
  `batch_message_count_hl7` INT,
  `message_count_ccd` INT,
  `updater_version` INT
);

CREATE TABLE IF NOT EXISTS `insurance` (
  `xml` TEXT,
  `insurance_hl7_payer_type_code` VARCHAR(255),
  `insid` INT NOT NULL AUTO_INCREMENT,
  `hie_int_reference_list` TEXT,
  `ecl_imw_ins_comp_id` TEXT,
  `mi7_ins_comp_id` TEXT,
  `insdeleted` TINYINT(1) NOT NULL DEFAULT 0,
  `ecl_imw_ins_plan_id` TEXT,
  `mi7_ins_plan_id` TEXT,
  PRIMARY KEY (`insid`)
);

CREATE TABLE IF NOT EXISTS `inv_items` (
  `itemid` BIGINT NOT NULL AUTO_INCREMENT,
  `type` INT,
  `cniframeid` INT,
  `upc` BIGINT,
  `rfid` VARCHAR(255),
  `status` INT,
  `shelfDate` DATE,
  `warrantyDate` DATE,
  PRIMARY KEY (`itemid`)
);

CREATE TABLE IF NOT EXISTS `inv_log` (
  `fpid` INT,
  `acctid` INT,
  `day` DATE,
  `dtime` TIME,
  `type` INT,
  `notes` TEXT,
  `empid` INT,
  `logid` INT NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`logid`)
);

CREATE TABLE IF NOT EXISTS `inv_snap` (
  `date` DATE,
  `name` VARCHAR(255),
  `size` INT,
  `invdata` TEXT
);

CREATE TABLE IF NOT EXISTS `inv_trans` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `type` INT,
  `changeDate` DATE,
  `effective` TEXT,
  `empid` INT,
  `notes` TEXT,
  `invoiceid` INT,
  `transid` INT,
  `upc` TEXT,
  `cniframeid` INT,
  `quantity` INT,
  `inv_xml` TEXT,
  `upcType` VARCHAR(255),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `inv_trans_items` (
  `itemid` INT,
  `transid` INT
);

CREATE TABLE IF NOT EXISTS `invoice` (
  `acctid` INT,
  `ecl_imw_submitted` TINYINT(1) DEFAULT 0,
  `mi7_submitted` TINYINT(1) DEFAULT 0,
  `day` DATE,
  `void_day` DATE,
  `quote` TINYINT(1),
  `invoiceid` INT NOT NULL AUTO_INCREMENT,
  `pat_bal` BIGINT,
  `ins_bal` BIGINT,
  `xml` TEXT,
  `empid` INT,
  `locid` INT,
  `optid` INT,
  `createdate` DATETIME,
  `lastedited` TEXT,
  PRIMARY KEY (`invoiceid`)
);

CREATE TABLE IF NOT EXISTS `invoice_view` (
  `left_box` TEXT,
  `right_box` TEXT,
  `footer` TEXT,
  `header` TEXT,
  `xml` TEXT,
  `locid` INT
);

CREATE TABLE IF NOT EXISTS `kioskinfo` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `createdate` DATETIME,
  `data` LONGBLOB,
  `active` INT,
  `lastmodified` DATETIME,
  `acctid` INT,
  `empid` INT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `kno2_contact` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `email_address` TEXT,
  `fax_number` TEXT,
  `last_name` VARCHAR(255),
  `first_name` VARCHAR(255),
  `middle_name` VARCHAR(255),
  `prefix_name` VARCHAR(255),
  `suffix_name` VARCHAR(255),
  `company_name` VARCHAR(255),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `kno2_message` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `originating_application` INT,
  `acctid` INT,
  `creating_empid` INT,
  `is_draft` TINYINT(1),
  `is_sent` TINYINT(1),
  `attachment_imported` TINYINT(1),
  `date` DATETIME,
  `from_address` TEXT,
  `to_address` TEXT,
  `subject` TEXT,
  `body` TEXT,
  `patient_id` TEXT,
  `patient_first_name` VARCHAR(255),
  `patient_middle_name` VARCHAR(255),
  `patient_last_name` VARCHAR(255),
  `patient_gender` VARCHAR(255),
  `patient_birth_date` DATE,
  `patient_zip` VARCHAR(255),
  `complete` TINYINT(1),
  `message_attachment_ident_data` LONGBLOB,
  `is_request_for_soc_ccd` TINYINT(1),
  `soc_ccd_is_attached` TINYINT(1),
  `delivery_confirmed` TINYINT(1),
  `stat_scan_performed_version_num` INT,
  `stat_scan_result_count_ccda` INT,
  `stat_scan_result_count_summ_of_eps_note` INT,
  `kno2_id` TEXT,
  `comments` TEXT,
  `reason_for_disclosure` TEXT,
  `message_status` INT,
  `processed_type` INT,
  `priority` INT,
  `message_type` TEXT,
  `message_resource_data` LONGBLOB,
  `message_reference_list_data` LONGBLOB,
  PRIMARY KEY (`id`),
  KEY `Index_1` (`originating_application`, `kno2_id`(255), `complete`),
  KEY `Index_2` (`from_address`(255)),
  KEY `Index_3` (`date`),
  KEY `Index_4` (`insert_guid`)
);

CREATE TABLE IF NOT EXISTS `kno2_message_attachment` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `message_table_number` BIGINT,
  `message_id` BIGINT,
  `document_title` TEXT,
  `document_description` TEXT,
  `file_name` VARCHAR(255),
  `size_in_bytes` BIGINT,
  `file_created_datetime` DATETIME,
  `complete` TINYINT(1),
  `kno2_id` TEXT,
  `key_str` TEXT,
  `document_type` VARCHAR(255),
  `file_type` INT,
  `confidentiality` INT,
  `sender_organization_id` INT,
  `attachment_resource_data` LONGBLOB,
  PRIMARY KEY (`id`),
  KEY `Index_1` (`message_table_number`, `message_id`, `complete`),
  KEY `Index_2` (`insert_guid`)
);

CREATE TABLE IF NOT EXISTS `kno2_message_attachment_data` (
  `message_attachment_table_number` BIGINT,
  `message_attachment_id` BIGINT,
  `order_id` BIGINT,
  `size_in_bytes` BIGINT,
  `complete` TINYINT(1),
  `file_data` LONGBLOB
);

CREATE TABLE IF NOT EXISTS `kno2_message_log` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `created_datetime` DATETIME,
  `message_table_number` BIGINT,
  `message_id` BIGINT,
  `empid` INT,
  `acctid` INT,
  `log_message` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `kno2_message_reference` (
  `message_table_number` BIGINT,
  `message_id` BIGINT,
  `to_address` TEXT,
  `delivery_status` INT,
  `kno2_id` TEXT,
  `pinged_last_datetime` DATETIME,
  `pinged_count` INT,
  `message_delivery_status_data` LONGBLOB,
  PRIMARY KEY (`message_table_number`, `message_id`, `to_address`(255)),
  KEY `Index_1` (`kno2_id`(255), `to_address`(255))
);

CREATE TABLE IF NOT EXISTS `kno2_message_to_address` (
  `message_table_number` BIGINT,
  `message_id` BIGINT,
  `to_address` TEXT,
  `complete` TINYINT(1),
  PRIMARY KEY (`message_table_number`, `message_id`, `to_address`(255)),
  KEY `Index_1` (`to_address`(255), `complete`)
);

CREATE TABLE IF NOT EXISTS `kno2_message_user_action` (
  `message_table_number` BIGINT,
  `message_id` BIGINT,
  `action_type` INT,
  `user_type` INT,
  `direct_address` TEXT,
  `empid` INT,
  PRIMARY KEY (`message_table_number`, `message_id`, `user_type`, `empid`, `action_type`),
  KEY `Index_1` (`message_table_number`, `message_id`)
);

CREATE TABLE IF NOT EXISTS `kno2_release_type` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `kno2_id` TEXT,
  `name` VARCHAR(255),
  `classification_code` VARCHAR(255),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `lab_order` (
  `vendor_code` VARCHAR(255),
  `acctid` INT,
  `send` TEXT,
  `return` TEXT
);

CREATE TABLE IF NOT EXISTS `locations` (
  `locid` INT NOT NULL AUTO_INCREMENT,
  `name` VARCHAR(255),
  `company_name` VARCHAR(255),
  `phone_number` VARCHAR(255),
  `address` TEXT,
  `email` VARCHAR(255),
  `logo` LONGBLOB,
  `settings` TEXT,
  PRIMARY KEY (`locid`)
);

CREATE TABLE IF NOT EXISTS `log_help` (
  `action` INT,
  `subaction` INT,
  `name` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `m2m` (
  `empid` INT NOT NULL,
  `data` TEXT,
  PRIMARY KEY (`empid`)
);

CREATE TABLE IF NOT EXISTS `machine_analytics` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `gartelixid` INT,
  `last_sync_datetime` DATETIME,
  `is_server` TINYINT(1),
  `ip` TEXT,
  `hostname` VARCHAR(255),
  `os` TEXT,
  `fw` TEXT,
  `tablet` TINYINT(1),
  `topaz_enabled` TINYINT(1),
  `machine_intg` TEXT,
  `dr_anlt_coll_data` LONGBLOB,
  `app_instl_coll_data` LONGBLOB,
  PRIMARY KEY (`id`)
);

-- as created by the code (011_NORMETOlibs/src/DataBean.5.cs)
CREATE TABLE IF NOT EXISTS machines(macid int4 unsigned auto_increment,man varchar(100), name varchar(150),version varchar(200), status varchar(100), notes text,type int4 default 1,xml text default '',helpfile text default '',data longblob, primary key(macid));

CREATE TABLE IF NOT EXISTS `mcrx` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `acctid` INT,
  `medical_record_date` DATE,
  `xml` TEXT,
  `empid` INT,
  `mr_start_time` TIME,
  `mr_end_datetime` DATETIME,
  `locid` INT,
  `last_updated` DATETIME,
  `complete` TINYINT(1),
  `mc_fi_coll_xml` TEXT,
  `created_datetime` DATETIME,
  `insert_guid` VARCHAR(255),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `mcs` (
  `acctid` INT,
  `medical_record_date` DATE,
  `xml` TEXT,
  `empid` INT,
  `mr_start_time` TIME,
  `mr_end_datetime` DATETIME,
  `mc_fi_coll_xml` TEXT,
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `locid` INT,
  `last_updated` DATETIME,
  `complete` TINYINT(1),
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `med_image_data` (
  `fid` INT NOT NULL DEFAULT 0,
  `data` LONGBLOB,
  PRIMARY KEY (`fid`)
);

CREATE TABLE IF NOT EXISTS `med_image_info` (
  `fid` INT NOT NULL AUTO_INCREMENT,
  `acctid` INT,
  `locid` INT,
  `empid` INT,
  `misc` INT,
  `tbl` INT,
  `date` DATETIME,
  `file_type` VARCHAR(255),
  `filename` VARCHAR(255),
  `description` TEXT,
  `storelocation` INT,
  `location` TEXT,
  `ident_pat_edu_rsrc` TINYINT(1),
  `ident_pat_edu_rsrc_datetime` DATETIME,
  PRIMARY KEY (`fid`)
);

CREATE TABLE IF NOT EXISTS `med_images` (
  `fid` INT,
  `tbl` INT,
  `title` VARCHAR(255),
  `description` TEXT,
  `date` DATE,
  `data` LONGBLOB,
  `deleted` TINYINT(1),
  `acctid` INT
);

CREATE TABLE IF NOT EXISTS `misc_inv` (
  `cniframeid` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `upc` TEXT,
  `quantity` INT,
  `xml` TEXT,
  `type` INT,
  `last_update` DATETIME
);

CREATE TABLE IF NOT EXISTS `mu_measures` (
  `type` INT,
  `time` DATETIME,
  `empid` INT,
  `acctids` TEXT,
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `mu_record` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `created_datetime` DATETIME,
  `event_datetime` DATETIME,
  `locid` INT,
  `empid` INT,
  `acctid` INT,
  `data_type` INT,
  `message_id` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `mu_record_file` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `created_datetime` DATETIME,
  `event_datetime` DATETIME,
  `locid` INT,
  `empid` INT,
  `acctid` INT,
  `data_type` INT,
  `message_id` TEXT,
  `source_file_table_type` INT,
  `source_file_id` INT,
  `source_file_table_number` INT,
  `dest_file_table_type` INT,
  `dest_file_id` INT,
  `dest_file_table_number` INT,
  `dest_file_deleted_datetime` DATETIME,
  `is_health_info` TINYINT(1),
  `is_edu_rsrc` TINYINT(1),
  `edu_rsrc_identified_datetime` DATETIME,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `mu_record_secure_email` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `created_datetime` DATETIME,
  `event_datetime` DATETIME,
  `locid` INT,
  `empid` INT,
  `acctid` INT,
  `data_type` INT,
  `message_id` TEXT,
  `receipt_received` TINYINT(1),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `ndctocvxcodes` (
  `ndc_code` VARCHAR(255),
  `prop_name` VARCHAR(255),
  `generic_name` VARCHAR(255),
  `labeler_name` VARCHAR(255),
  `pack_form` TEXT,
  `cvx_code` VARCHAR(255),
  `cvx_short_description` TEXT
);

CREATE TABLE IF NOT EXISTS `notification_shown_record` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `notification_id` BIGINT,
  `empid` INT,
  `date_shown` DATETIME,
  `active` TINYINT(1),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `odgcat` (
  `upc` TEXT,
  `man` TEXT,
  `series` TEXT,
  `stype` VARCHAR(255),
  `bc` TEXT,
  `diam` TEXT,
  `addi` TEXT,
  `axis` TEXT,
  `color` TEXT,
  `cyl` TEXT,
  `sph` TEXT,
  `descr` TEXT,
  `rd` TEXT,
  `seriesid` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `odglink` (
  `billcode` VARCHAR(255),
  `seriesid` INT
);

CREATE TABLE IF NOT EXISTS `odgorders` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `acctid` INT,
  `ordernum` TEXT,
  `day` DATE,
  `status` INT,
  `xml` TEXT,
  `locid` INT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `office_templates` (
  `name` VARCHAR(255),
  `data` LONGBLOB
);

CREATE TABLE IF NOT EXISTS `ogpcat` (
  `prd_id` VARCHAR(255),
  `upc` TEXT,
  `man` TEXT,
  `series` TEXT,
  `stype` VARCHAR(255),
  `units` TEXT,
  `bc` TEXT,
  `diam` TEXT,
  `addi` TEXT,
  `axis` TEXT,
  `color` TEXT,
  `cyl` TEXT,
  `sph` TEXT,
  `descr` TEXT
);

CREATE TABLE IF NOT EXISTS `pat_file` (
  `acctid` INT,
  `fid` INT NOT NULL AUTO_INCREMENT,
  `uploaded_pat` TINYINT(1),
  `uploaded_pat_datetime` DATETIME,
  `locid` INT,
  `empid` INT,
  `date` DATETIME,
  `tbl` INT,
  `file_type` VARCHAR(255),
  `storelocation` INT,
  `misc` INT,
  `filename` VARCHAR(255),
  `description` TEXT,
  `location` TEXT,
  `ident_pat_edu_rsrc` TINYINT(1),
  `ident_pat_edu_rsrc_datetime` DATETIME,
  PRIMARY KEY (`fid`)
);

CREATE TABLE IF NOT EXISTS `pat_file_data` (
  `fid` INT NOT NULL DEFAULT 0,
  `data` LONGBLOB,
  PRIMARY KEY (`fid`)
);

CREATE TABLE IF NOT EXISTS `pat_ins_card` (
  `photo` LONGBLOB,
  `fb` TEXT,
  `acctid` INT,
  `id` BIGINT
);

CREATE TABLE IF NOT EXISTS `pat_markets` (
  `acctid` INT,
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `name` VARCHAR(255),
  `controlType` INT,
  `value` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `pat_photo_data` (
  `fid` INT NOT NULL DEFAULT 0,
  `data` LONGBLOB,
  PRIMARY KEY (`fid`)
);

CREATE TABLE IF NOT EXISTS `pat_photo_info` (
  `fid` INT NOT NULL AUTO_INCREMENT,
  `acctid` INT,
  `locid` INT,
  `empid` INT,
  `misc` INT,
  `tbl` INT,
  `date` DATETIME,
  `file_type` VARCHAR(255),
  `filename` VARCHAR(255),
  `description` TEXT,
  `storelocation` INT,
  `location` TEXT,
  `ident_pat_edu_rsrc` TINYINT(1),
  `ident_pat_edu_rsrc_datetime` DATETIME,
  PRIMARY KEY (`fid`)
);

CREATE TABLE IF NOT EXISTS `pat_photos` (
  `photo` LONGBLOB,
  `acctid` INT
);

CREATE TABLE IF NOT EXISTS `pat_reminders` (
  `name` VARCHAR(255),
  `ageFrom` TEXT,
  `ageTo` TEXT,
  `drug` TEXT,
  `medRecFieldId` INT,
  `medRecValue` TEXT,
  `labCodes` TEXT,
  `labStandard` TEXT,
  `labValuesGt` TEXT,
  `labValuesLt` TEXT,
  `diagCodes` TEXT,
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `patient_portal_credential_log` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `acctid` INT,
  `datet` DATETIME,
  `user_type` INT,
  `refid` INT,
  `gained_access` TINYINT(1),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `patients` (
  `acctid` INT NOT NULL AUTO_INCREMENT,
  `patient_nickname` VARCHAR(255),
  `family_id` INT,
  `birthday` DATE,
  `patient_sex` CHAR(1),
  `xml` TEXT,
  `last_update` DATETIME,
  `locid` INT,
  `active` TINYINT(1) NOT NULL DEFAULT 1,
  `deathIndicator` TINYINT(1),
  `deathDateTime` DATETIME,
  `ssn` TEXT,
  `recall_type` INT NOT NULL DEFAULT 0,
  `eppointid` INT,
  `last_update_date_hl7` TEXT,
  `last_paid` DATE,
  `last_exam` DATE,
  `last_frame` DATE,
  `last_cl` DATE,
  `last_modified_online_forms_history` DATETIME,
  `balance` BIGINT,
  `ins_balance` BIGINT,
  `day` DATE,
  `patient_title` TEXT,
  `patient_last_name` VARCHAR(255),
  `patient_first_name` VARCHAR(255),
  `patient_middle_name` CHAR(1),
  `patient_suffix` TEXT,
  `patient_home_phone` VARCHAR(255),
  `patient_address1` TEXT,
  `patient_address2` TEXT,
  `patient_city` TEXT,
  `patient_state` TEXT,
  `patient_zip` VARCHAR(255),
  `patient_work_phone` VARCHAR(255),
  `ws_updated` DATETIME,
  `patient_hl7_xml` TEXT,
  `authusers` TEXT,
  `last_update_type_hl7` TEXT,
  `last_update_mergedacct_hl7` INT,
  `hl7OptinIndicator` TINYINT(1),
  `hl7OptinDateTime` DATETIME,
  `update_ccd_hl7` TEXT,
  `patient_name_type` CHAR(1),
  `patient_countyparish_code` VARCHAR(255),
  `patient_birth_time` TIME,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `is_test_patient` TINYINT(1),
  PRIMARY KEY (`acctid`)
) AUTO_INCREMENT=11; -- account ids up to 10 are no patients' (the schedule's menus, reports and exports skip them)

CREATE TABLE IF NOT EXISTS `post_letter` (
  `xml` TEXT,
  `letternum` INT,
  `type` INT
);

CREATE TABLE IF NOT EXISTS `pqrs_defaults` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `active` TINYINT(1),
  `pqrs_default_name` VARCHAR(255),
  `pqrs_default_last_mod_date` DATE,
  `pqrs_default_is_static` TEXT,
  `data` LONGBLOB,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `pro_refrl` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `acctid` INT,
  `insid` INT,
  `plan_insid` INT,
  `active` TINYINT(1),
  `visits_remaining` INT,
  `effective_start_datetime_active` TINYINT(1),
  `effective_start_datetime` DATETIME,
  `effective_end_datetime_active` TINYINT(1),
  `effective_end_datetime` DATETIME,
  `insert_guid` VARCHAR(255),
  `diag_code_list` TEXT,
  `bill_code_list` TEXT,
  `used_invoice_id_list` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `qb_userinfo` (
  `cpmid` INT,
  `realmid` VARCHAR(255),
  `refresh_token` TEXT,
  `refresh_token_expire_date` DATE,
  `access_token` TEXT,
  `access_token_expire_date` DATE
);

CREATE TABLE IF NOT EXISTS `recall` (
  `acctid` INT,
  `recid` INT NOT NULL AUTO_INCREMENT,
  `day` DATE,
  `rtid` INT,
  PRIMARY KEY (`recid`)
);

CREATE TABLE IF NOT EXISTS `recall_file` (
  `fid` INT NOT NULL AUTO_INCREMENT,
  `filename` VARCHAR(255),
  `description` TEXT,
  `date` DATETIME,
  PRIMARY KEY (`fid`)
);

CREATE TABLE IF NOT EXISTS `recall_file_data` (
  `fid` INT,
  `data` LONGBLOB
);

CREATE TABLE IF NOT EXISTS `recalltemplates` (
  `rcid` INT,
  `type` INT,
  `xml` TEXT
);

CREATE TABLE IF NOT EXISTS `recalltypes` (
  `rtid` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` VARCHAR(255),
  `days` INT,
  `weeks` INT,
  `months` INT,
  `years` INT,
  `xml` TEXT
);

-- as created by the code (011_NORMETOlibs/src/DataBean.5.cs)
CREATE TABLE IF NOT EXISTS recbyproc( id int4 unsigned auto_increment, name varchar(25), billc text, diagc text, xml text, primary key(id));

CREATE TABLE IF NOT EXISTS `rem_log` (
  `remid` INT,
  `acctid` INT,
  `day` DATE,
  `dtime` TIME,
  `type` INT,
  `notes` TEXT,
  `empid` INT,
  `logid` INT NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`logid`)
);

CREATE TABLE IF NOT EXISTS `reminders` (
  `remid` INT NOT NULL AUTO_INCREMENT,
  `recid` INT,
  `day` DATE,
  `text` TEXT,
  `signoff` TIME,
  `soempid` INT,
  `reminders_due_date` DATETIME,
  `acctid` INT,
  `locid` INT,
  `rem_xml` TEXT,
  `createdt` DATETIME,
  `last_modified` DATETIME,
  `empid` INT,
  `msg_datetime` DATETIME,
  PRIMARY KEY (`remid`)
);

CREATE TABLE IF NOT EXISTS `reports` (
  `repid` INT NOT NULL AUTO_INCREMENT,
  `name` VARCHAR(255),
  `xml` TEXT,
  PRIMARY KEY (`repid`)
);

CREATE TABLE IF NOT EXISTS `result_groups` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `acctid` INT,
  `order_num` TEXT,
  `filler_order_num` TEXT,
  `placer_order_num` TEXT,
  `lab` INT,
  `status_list` TEXT,
  `assoc_info_list` TEXT,
  `item_info_list` TEXT,
  `hidden` TINYINT(1),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `rslip` (
  `acctid` INT,
  `rslipid` INT NOT NULL AUTO_INCREMENT,
  `bill_codes` TEXT,
  `diag_codes` TEXT,
  `notes` TEXT,
  `open` INT,
  `invoiceid` INT,
  `day` DATE,
  `empid` INT,
  `optiid` INT,
  PRIMARY KEY (`rslipid`)
);

CREATE TABLE IF NOT EXISTS `rslip_groups` (
  `number` INT,
  `diag` TINYINT(1),
  `name` VARCHAR(255),
  `codesText` TEXT
);

CREATE TABLE IF NOT EXISTS `shared_files` (
  `gartelixid` INT,
  `type` INT,
  `fileid` INT,
  `data` LONGBLOB
);

CREATE TABLE IF NOT EXISTS `shared_letters` (
  `gartelixid` INT,
  `letternum` TEXT,
  `type` INT,
  `data` LONGBLOB
);

CREATE TABLE IF NOT EXISTS `shared_rbp` (
  `gartelixid` INT,
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `name` VARCHAR(255),
  `billc` TEXT,
  `diagc` TEXT,
  `xml` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `sig_file` (
  `fid` INT NOT NULL AUTO_INCREMENT,
  `form` TEXT,
  `datet` DATETIME,
  `data` LONGBLOB,
  `last_modified_datetime` DATETIME,
  `empid` INT,
  PRIMARY KEY (`fid`)
);

CREATE TABLE IF NOT EXISTS `simplyrfid` (
  `empid` INT NOT NULL,
  `data` TEXT,
  PRIMARY KEY (`empid`)
);

CREATE TABLE IF NOT EXISTS `sprx_notes` (
  `xml` TEXT,
  `acctid` INT,
  `medical_record_date` DATE
);

CREATE TABLE IF NOT EXISTS `sye_log` (
  `host` TEXT,
  `user` TEXT,
  `time` TIME,
  `type` INT,
  `notes` TEXT,
  `empid` INT,
  `logid` INT NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`logid`)
);

CREATE TABLE IF NOT EXISTS `sye_settings` (
  `empid` INT,
  `time` TIME,
  `type` INT,
  `sname` VARCHAR(255),
  `svalue` TEXT
);

CREATE TABLE IF NOT EXISTS `sys_files` (
  `data` LONGBLOB,
  `fid` INT NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`fid`)
);

CREATE TABLE IF NOT EXISTS `tab_log` (
  `host` TEXT,
  `user` TEXT,
  `time` TIME,
  `type` INT,
  `notes` TEXT,
  `empid` INT,
  `logid` INT NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`logid`)
);

CREATE TABLE IF NOT EXISTS `table_info` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `table_name` VARCHAR(255),
  `start_table_number` BIGINT,
  `table_number` BIGINT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `tabletinfo` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `xml` TEXT,
  `fid` INT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `tampering_audit_log` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `empid` INT,
  `locid` INT,
  `date` DATETIME,
  `source_type` INT,
  `computer_name` VARCHAR(255),
  `hash` TEXT,
  `complete` TINYINT(1),
  `description` TEXT,
  `pre_data` LONGBLOB,
  `pre_data_diff` TEXT,
  `post_data` LONGBLOB,
  `post_data_diff` TEXT,
  `increment_count` INT,
  `prev_id` BIGINT,
  `prev_table_number` BIGINT,
  `table_name` VARCHAR(255),
  `table_number` BIGINT,
  `data_type_enum` INT,
  `data_type_list` TEXT,
  `sub_data_type_list` TEXT,
  `view_type` INT,
  `view_type_2` INT,
  `action_type` INT,
  `acctid` INT,
  `acctid_list` TEXT,
  `all_patients` TINYINT(1),
  `data_id` BIGINT,
  `data_id_2` BIGINT,
  `data_id_3` BIGINT,
  `data_date` DATETIME,
  `data_date_list` TEXT,
  `sql_command` TEXT,
  `change_to_user_priv` TINYINT(1),
  `data_zipped` TINYINT(1),
  `data_setup_version_number` INT,
  `data_cleanup_version_number` INT,
  `original_table_number` BIGINT,
  `original_id` BIGINT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `tampering_audit_log_status` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `empid` INT,
  `locid` INT,
  `date` DATETIME,
  `source_type` INT,
  `computer_name` VARCHAR(255),
  `hash` TEXT,
  `complete` TINYINT(1),
  `description` TEXT,
  `pre_data` LONGBLOB,
  `pre_data_diff` TEXT,
  `post_data` LONGBLOB,
  `post_data_diff` TEXT,
  `disabled` TINYINT(1),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `templates` (
  `tfields` TEXT,
  `pages` TEXT,
  `f9s` TEXT,
  `templateid` VARCHAR(64) NOT NULL,
  `datet` DATETIME,
  PRIMARY KEY (`templateid`)
);

CREATE TABLE IF NOT EXISTS `trans_data` (
  `invoiceid` INT,
  `type` INT,
  `bc` TEXT,
  `pat_bal` BIGINT,
  `transid` INT NOT NULL,
  `ins_bal` BIGINT,
  `insid` INT,
  `optiid` INT,
  `xml` TEXT,
  PRIMARY KEY (`invoiceid`, `transid`)
);

CREATE TABLE IF NOT EXISTS `trans_pay` (
  `transid` INT NOT NULL AUTO_INCREMENT,
  `invoiceid` INT,
  `day` DATE,
  `pat_bal` BIGINT,
  `ins_bal` BIGINT,
  `insid` INT,
  `type` INT,
  `xml` TEXT,
  `locid` INT,
  `cashierid` INT,
  PRIMARY KEY (`transid`)
);

CREATE TABLE IF NOT EXISTS `upcmans` (
  `name` VARCHAR(255),
  `manid` INT
);

CREATE TABLE IF NOT EXISTS `update_local_history` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `computer_name` VARCHAR(255),
  `web_table_number` BIGINT,
  `web_id` BIGINT,
  `web_info_table_number` BIGINT,
  `web_info_id` BIGINT,
  `app_type` INT,
  `complete` TINYINT(1),
  `version` TEXT,
  `version_number` BIGINT,
  `version_other` TEXT,
  `error` TINYINT(1),
  `error_log` TEXT,
  `pre_uninstall` TINYINT(1),
  `action_type` INT,
  `failed_updating_web` TINYINT(1),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `update_log` (
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  `insert_guid` VARCHAR(255),
  `created_datetime` DATETIME,
  `last_modified_datetime` DATETIME,
  `xml` TEXT,
  `computer_name` VARCHAR(255),
  `version` TEXT,
  `app_update` TINYINT(1),
  `db_update` TINYINT(1),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `updater_files` (
  `name` VARCHAR(255),
  `data` LONGBLOB
);

-- as created by the code (023_normetolibs/src/DataBean.8.cs)
CREATE TABLE IF NOT EXISTS user_log (logid bigint(20) default null auto_increment,day date not null default '1000-01-01',time time not null default '00:00:00',action int(11) not null default 0,subaction int(11) not null default 0,empid int(11) default null,computer varchar(100) default null,notes text default null,acctid int(10) unsigned default null,warn tinyint(3) unsigned default null,primary key (logid)) ENGINE=MyISAM;

CREATE TABLE IF NOT EXISTS `visionweb` (
  `xml` TEXT,
  `fid` INT
);

CREATE TABLE IF NOT EXISTS `vsp_auth_servicegrid` (
  `auth_id` INT,
  `id` INT NOT NULL AUTO_INCREMENT,
  `name` VARCHAR(255),
  `status` VARCHAR(255),
  `optionCodeID` INT,
  `optionCodeName` VARCHAR(255),
  `multiCost` TEXT,
  `singleCost` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `vsp_auth_services` (
  `auth_id` INT,
  `name` VARCHAR(255),
  `availableDate` DATE,
  `availableText` TEXT,
  `status` VARCHAR(255),
  `id` INT NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `vsp_authorizations` (
  `submitted` TEXT,
  `submitDate` DATE,
  `authID` INT,
  `id` INT NOT NULL AUTO_INCREMENT,
  `acctid` INT,
  `memberID` INT,
  `patientName` VARCHAR(255),
  `groupID` INT,
  `groupName` VARCHAR(255),
  `tracksDependents` TEXT,
  `benefitName` VARCHAR(255),
  `benefitAllowanceAmount` TEXT,
  `benefitRetailAmount` TEXT,
  `benefitAllowanceCode` VARCHAR(255),
  `maximumAllowableName` VARCHAR(255),
  `maximumAllowableType` VARCHAR(255),
  `maximumAllowableAmount` DECIMAL(10,2),
  `allowanceDescription` TEXT,
  `deductibleName` TEXT,
  `deductibleAmount` DECIMAL(10,2),
  `deductibleDate` DATE,
  `serviceGrid` INT,
  `benefitCode` VARCHAR(255),
  `planCode` VARCHAR(255),
  `gridCode` VARCHAR(255),
  `commentCode` TEXT,
  `commentFlag` TEXT,
  `patientRecordReport` TEXT,
  `patientCoverageReport` TEXT,
  `patientHistoryReport` TEXT,
  `wellVisionSS` TEXT,
  `groupComments` TEXT,
  `effectiveDate` DATE,
  `expirationDate` DATE,
  `transactionDate` DATE,
  `deleted` TINYINT(1),
  `deleteDate` DATE,
  `groupStatus` VARCHAR(255),
  `serviceGridStatus` VARCHAR(255),
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `vsp_claim_response` (
  `authNumber` TEXT,
  `orderType` VARCHAR(255),
  `orderStatus` VARCHAR(255),
  `message` TEXT,
  `doctorServiceReport` TEXT,
  `packingSlipReport` TEXT,
  `transactionDate` DATE,
  `patid` INT,
  `id` INT NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `vsp_claim_services` (
  `claim_id` INT,
  `id` INT NOT NULL AUTO_INCREMENT,
  `code` VARCHAR(255),
  `fromDate` DATE,
  `toDate` DATE,
  `charges` TEXT,
  `dg1` CHAR(1),
  `dg2` CHAR(1),
  `dg3` CHAR(1),
  `dg4` CHAR(1),
  `emg` TINYINT(1),
  `epsdt` TINYINT(1),
  `pos` TEXT,
  `units` TEXT,
  `mods` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `vsp_claims` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `acctid` INT,
  `authNumber` TEXT,
  `otherHealthPlan` TINYINT(1),
  `secondAuthNum` TEXT,
  `invoice` INT,
  `lab` TEXT,
  `diagCode1` TEXT,
  `diagCode2` TEXT,
  `diagCode3` TEXT,
  `diagCode4` TEXT,
  `examService` TINYINT(1),
  `examType` VARCHAR(255),
  `examCPT` TEXT,
  `refraction` TINYINT(1),
  `dilation` TINYINT(1),
  `amountPaid` INT,
  `medcompDate` DATE,
  `lensMaterial` TEXT,
  `lensStyle` TEXT,
  `lensOther` TEXT,
  `edge` TEXT,
  `bevel` TEXT,
  `tintType` VARCHAR(255),
  `tintColor` TEXT,
  `tintOther` TEXT,
  `tintSample` TEXT,
  `tintPercent` TEXT,
  `coatingAR` TEXT,
  `coatingSCR` TEXT,
  `coatingUV` TEXT,
  `coatingMirror` TEXT,
  `coatingGlass` TEXT,
  `thickness` TEXT,
  `thicknessValue` TEXT,
  `baseCurveRight` TEXT,
  `baseCurveLeft` TEXT,
  `frameSource` TEXT,
  `manufacturer` TEXT,
  `collection` TEXT,
  `frameName` VARCHAR(255),
  `frameColor` TEXT,
  `frameType` VARCHAR(255),
  `frameShape` TEXT,
  `eye` TEXT,
  `dbl` TEXT,
  `temple` TEXT,
  `aMeas` TEXT,
  `bMeas` TEXT,
  `edMeas` TEXT,
  `specialInstr` TEXT,
  `coveredContacts` TINYINT(1),
  `clType` VARCHAR(255),
  `clService` TEXT,
  `supplyProgram` TEXT,
  `clReason` TEXT,
  `priorAuthNum` TEXT,
  `lensService` TINYINT(1),
  `frameService` TINYINT(1),
  `contactService` TINYINT(1),
  `conditionRelated` INT,
  `autoState` TEXT,
  `repair` TINYINT(1),
  `repairReason` TEXT,
  `sameIllness` TINYINT(1),
  `sameDate` DATE,
  `unableToWork` TINYINT(1),
  `workStartDate` DATE,
  `workEndDate` DATE,
  `disability` TEXT,
  `referring` TEXT,
  `referringNPI` VARCHAR(255),
  `hospital` TINYINT(1),
  `hospitalFromDate` DATE,
  `hospitalToDate` DATE,
  `related` TINYINT(1),
  `relatedDate` DATE,
  `medicaidCode` VARCHAR(255),
  `medicaidRefNum` TEXT,
  `otherName` VARCHAR(255),
  `otherSex` CHAR(1),
  `otherGroupNum` TEXT,
  `otherPlanName` VARCHAR(255),
  `otherDOB` DATETIME,
  `otherEmployer` TEXT,
  `calculated` TINYINT(1),
  `lensType` VARCHAR(255),
  `saveDate` DATE,
  `whichLens` TEXT,
  `clModality` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `vsp_eligibility` (
  `acctid` INT,
  `id` INT NOT NULL AUTO_INCREMENT,
  `transactionDate` DATE,
  `wellVisionPlanSummary` TEXT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `vsp_eligibility_benefits` (
  `elig_id` INT
);

CREATE TABLE IF NOT EXISTS `vsp_eligibility_services` (
  `benefit_id` INT
);

CREATE TABLE IF NOT EXISTS `vsp_lists` (
  `listType` TEXT,
  `version` TEXT,
  `listID` INT,
  `name` VARCHAR(255),
  `appliesTo` TEXT,
  `id` BIGINT NOT NULL AUTO_INCREMENT,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `vsp_user` (
  `active` TINYINT(1),
  `vsp_insids` TEXT,
  `vsp_insid` TEXT,
  `office_phone2` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `vspef_auths` (
  `acctid` INT,
  `datetime` DATETIME,
  `vsrnumber` VARCHAR(255),
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_cl_manu` (
  `code` VARCHAR(255),
  `name` VARCHAR(255),
  `downloaded` DATETIME,
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_cl_material` (
  `code` VARCHAR(255),
  `name` VARCHAR(255),
  `downloaded` DATETIME,
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_cl_modality` (
  `code` VARCHAR(255),
  `name` VARCHAR(255),
  `downloaded` DATETIME,
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_cl_reason` (
  `code` VARCHAR(255),
  `name` VARCHAR(255),
  `downloaded` DATETIME,
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_cl_service` (
  `code` VARCHAR(255),
  `name` VARCHAR(255),
  `downloaded` DATETIME,
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_eligibility` (
  `acctid` INT,
  `datetime` DATETIME,
  `memberid` VARCHAR(255),
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_lens_ar` (
  `code` VARCHAR(255),
  `name` VARCHAR(255),
  `downloaded` DATETIME,
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_lens_glass` (
  `code` VARCHAR(255),
  `name` VARCHAR(255),
  `downloaded` DATETIME,
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_lens_mirror` (
  `code` VARCHAR(255),
  `name` VARCHAR(255),
  `downloaded` DATETIME,
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_lens_scratch` (
  `code` VARCHAR(255),
  `name` VARCHAR(255),
  `downloaded` DATETIME,
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_lens_tint` (
  `code` VARCHAR(255),
  `name` VARCHAR(255),
  `downloaded` DATETIME,
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_lens_tintsample` (
  `code` VARCHAR(255),
  `name` VARCHAR(255),
  `downloaded` DATETIME,
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_lens_tinttype` (
  `code` VARCHAR(255),
  `name` VARCHAR(255),
  `downloaded` DATETIME,
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_lens_uv` (
  `code` VARCHAR(255),
  `name` VARCHAR(255),
  `downloaded` DATETIME,
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_lensbevel` (
  `code` VARCHAR(255),
  `name` VARCHAR(255),
  `downloaded` DATETIME,
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_lensedge` (
  `code` VARCHAR(255),
  `name` VARCHAR(255),
  `downloaded` DATETIME,
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_lenses` (
  `code` VARCHAR(255),
  `name` VARCHAR(255),
  `downloaded` DATETIME,
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_lensmaterial` (
  `code` VARCHAR(255),
  `name` VARCHAR(255),
  `downloaded` DATETIME,
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_lensvision` (
  `code` VARCHAR(255),
  `name` VARCHAR(255),
  `downloaded` DATETIME,
  `data` LONGTEXT
);

CREATE TABLE IF NOT EXISTS `vspef_log` (
  `host` TEXT,
  `user` TEXT,
  `time` TIME,
  `type` INT,
  `notes` TEXT,
  `empid` INT
);

CREATE TABLE IF NOT EXISTS `vspef_user_token` (
  `phone_number` VARCHAR(255),
  `token_type` VARCHAR(255),
  `id_token` TEXT,
  `refresh_token` TEXT,
  `access_token` TEXT,
  `access_token_expire_date` DATETIME
);

CREATE TABLE IF NOT EXISTS `wiscat` (
  `upc` TEXT,
  `man` TEXT,
  `series` TEXT,
  `stype` VARCHAR(255),
  `bc` TEXT,
  `diam` TEXT,
  `addi` TEXT,
  `axis` TEXT,
  `color` TEXT,
  `cyl` TEXT,
  `sph` TEXT,
  `descr` TEXT,
  `rd` TEXT,
  `seriesid` VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS `uptempo_user` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `empid` INT,
  `slotsCreate_in_progress` TINYINT(1) DEFAULT 0,
  `token` INT DEFAULT 0,
  `lastSlotsCreate_startDate` DATETIME NULL,
  `lastSlotsCreate_stopDate` DATETIME NULL,
  `lastSlotsCreate_empid` INT NULL,
  `lastSlotsCreate_complete` TINYINT(1) DEFAULT 0,
  `nextSlotsCreate_date` DATETIME NULL,
  PRIMARY KEY (`id`)
);

CREATE TABLE IF NOT EXISTS `wislink` (
  `man` TEXT,
  `series` TEXT,
  `stype` TEXT,
  `billcode` VARCHAR(255)
);

-- GarteLix (059 Bootstrap) needs one insightpm row; its version must equal CurrentVersion in insight.ini.
INSERT INTO `insightpm` (`version`, `batch_message_count_hl7`, `message_count_ccd`, `updater_version`)
SELECT 1, 0, 0, 0 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM `insightpm`);

-- The office's one cpmupdates row, which the code reads and updates but never inserts; its
-- licence fields stay at the code's defaults (type 0, no expiry), as when the row is missing.
INSERT INTO `cpmupdates` (`gartelixid`, `sharemr`, `sharepl`, `requestbeta`, `promptupdate`, `sendemail`, `license_type`)
SELECT 0, 0, 0, 0, 0, 0, 0 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM `cpmupdates`);

-- The office's one company row, which the code reads and updates (Admin > Company) but never inserts.
INSERT INTO `company` (`over_disc`, `stax2`, `log`, `security`, `hcfa_zero`)
SELECT 0, 0, 0, 0, 0 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM `company`);

-- The office's three mail-settings rows (emailid 0 its email, 1 its Direct SMTP, 2 its Direct IMAP), which Admin > Company
-- updates but the code never inserts.
SET SESSION sql_mode = CONCAT(@@SESSION.sql_mode, ',NO_AUTO_VALUE_ON_ZERO');
INSERT IGNORE INTO `email` (`emailid`, `server`, `auth`, `username`, `password`, `fromname`, `fromemail`)
VALUES (0, '', 0, '', '', '', ''), (1, '', 0, '', '', '', ''), (2, '', 0, '', '', '', '');
