/*
 * Shared protocol values: command characters, UDP head bytes, device reply codes and the result
 * states that UDPPrinter uses to decide whether a reply is complete.
 */
using System;

namespace FMUTestUtility {
    public struct UDPRestult {
        public RetCode Code;
        public byte[] Buffer;
    }

    /// <summary>
    /// Each value is the ASCII code of its character. For request commands, UDPPrinter.SendBuffer
    /// sends that code as the first payload byte, so GetHeader starts with 'h' (0x68). Active and
    /// Sync are not sent as bytes; they only choose the head state.
    /// </summary>
    public enum Command {
        //核心命令及辅助命令
        Active = '`',
        Sync = '~',
        FetchSign = '$',
        TEST = 'F',

        SetHeader = 'H',
        GetHeader = 'h',

        SetDateTime = 'T',
        SyncDateTime = 'W',
        SetFmuTime = 'D',
        GetDateTime = 't',

        MachineNum = 'a',

        DisplayInfo = '7',

        //读取srvr参数信息
        VERSION = 'v',
        STATUS = '?',

        //签名命令集
        SIGN_START = '{',
        SIGN_BLOCK = '*',
        SIGN_TEXTBLOCK = '@',
        SIGN_BASE64BLOCK = '&',
        SIGN_END = '}',
        SIGN_ABORT = '^',
        TRANSACTION_EXIT = 'E',

        //报表命令
        READ_CLOSURE = 'R',
        XZREPORT = 'x',
        Z_SIGN_COUNT = 'Z',       //Z签名计数
        Z_RESET = 'r',
        X_RANGE_REPORT = 'X',     //X区间内报表
        PRINT_DTODFM = 'f',
        PRINT_ZTOZFM = 'z',

        READ_DTODFM = 'm',
        READ_ZTOZFM = 'n',        //读两Z之间内容

        VERFIYDEV = 'c',
        READ_LOG_REPORT = 'Q',
        REPRINTZ = 'p',
        Read_File_Text = 'M'

    }

    /// <summary>
    /// Values are the head byte of a UDP packet, so Active, Sync and Request must stay 0, 1 and 2.
    /// </summary>
    public enum HeadState {
        Active,
        Sync,
        Request,
        Reset = 0x10,
        NAK = 0x13,
    }

    /// <summary>
    /// Unnumbered members count up from the previous explicit value, so EDayOpened is 10 and
    /// ELastZNotSend is 38. No member has the value 7, 8 or 39 to 41.
    /// </summary>
    public enum ReplyCode {
        Success,
        EFieldsCount, /*code*/
        ELongField, /*len of field*/
        ESmallField,/*len of field*/
        EFieldSizeMisMatch,/*len of stream*/
        EFieldType,
        ERequestCode,
        EPrinterType = 9,
        EDayOpened,
        ERTCRequireJumper,
        ERTCInvalid,
        ENoRecords,
        EDeviceBusy,
        ENoMoreHeadRecords,
        EBlockOpened,
        EBlockNotOpen,
        EBadDataStream,
        EBadSignField,
        EZTimeLimit,
        EZNotFound,
        EBadZ,
        EUserBrowsing,
        EDailySignedLimit,
        EPaperEnded,
        EPrinterOffline,
        EFiscalUnitOffline,
        EHardware,
        EFiscalUnitFull,
        ENoDataPasswd,
        ESignNotFound,
        EBatteryLost,
        ERecoverying,
        ERecovNeedCOMS,
        ERTCNeedProgram,
        EZDateWarn,
        EBadChar,
        ELastZNotSend,
        ESyncTime = 42,
        ESyncTime30,
        ESyncOptionNotOpen,
        EEAmount,
        EUnKnown = 255,
    }

    /// <summary>
    /// In SendBuffer, Success ends the call, MissData means more fragments are awaited, and Error
    /// abandons the current attempt.
    /// </summary>
    public enum RetCode {
        Success,
        MissData,
        Error
    }

    public enum FileType {
        A = 'a',
        B = 'b',
        C = 'c',
        D = 'd',
        E = 'e',
        S = 's'
    }

    public enum ConnectMode {
        Serial,
        UDP
    }
}
