#!/usr/bin/env python3
"""Stand-in for a mobile phone on a serial port (a device, not rebuilt): it makes a
pseudo-terminal pair, links the PC's end to the given path (e.g. $SERIALNET_PORTS/COM5) and
answers AT commands on the other end as a phone does: it echoes the command line, gives the
reply lines and OK, ERROR for a line that is not an AT command, +CME ERROR: 4 for a command it
does not know. Settings made with AT+X=... are kept and read back with AT+X?.

usage: phone.py <n> [--device NAME] [--log FILE]
The PC's end is linked as $SERIALNET_PORTS/COM<n> (default folder /tmp/serialnet), the port the
SerialNET replacement opens as COM<n>, and listed in Mono's registry (MONO_REGISTRY_PATH, default
/etc/mono/registry) under HKLM\Hardware\Devicemap\Serialcomm as \Device\<NAME> = COM<n>
(NAME default BtPort<n-1>, a Bluetooth serial port). The log gets every command line the phone receives.
"""
import argparse, os, tty
import xml.etree.ElementTree as ET

INFO = {"+CGMI": "Stand-in", "+CGMM": "AT phone", "+CGMR": "1.0", "+CGSN": "350000000000001",
        "I": "Stand-in AT phone", "+CSQ": "+CSQ: 20,99", "+CBC": "+CBC: 0,80"}
SETTINGS = {"+CSCS": '"GSM"', "+CRC": "0", "+CLIP": "0,1", "+CNMI": "0,0,0,0,0",
            "+CMER": "0,0,0,0,0", "+CMGF": "0", "+CMEE": "1"}
RANGES = {"+CSCS": '("GSM","IRA","UCS2")', "+CRC": "(0,1)", "+CLIP": "(0,1)",
          "+CNMI": "(0-2),(0-3),(0,2),(0-2),(0,1)", "+CMER": "(0,3),(0),(0),(0-2),(0)",
          "+CMGF": "(0,1)", "+CMEE": "(0-2)"}


def answer(line, state):
    """Returns the reply lines and the final result code for one command line."""
    if not line.upper().startswith("AT"):
        return [], "ERROR"
    cmd = line[2:].strip()
    upper = cmd.upper()
    if upper in ("", "Z", "&F"):
        return [], "OK"
    if upper in ("E0", "E1"):
        state["echo"] = upper == "E1"
        return [], "OK"
    if upper in INFO:
        return [INFO[upper]], "OK"
    name = upper.split("=")[0].rstrip("?")
    if name not in SETTINGS:
        return [], "+CME ERROR: 4"
    if upper.endswith("=?"):
        return ["%s: %s" % (name, RANGES[name])], "OK"
    if upper.endswith("?"):
        return ["%s: %s" % (name, SETTINGS[name])], "OK"
    if "=" in cmd:
        SETTINGS[name] = cmd.split("=", 1)[1]
    return [], "OK"


def register(name, port):
    """Lists the port in Mono's file registry, keeping the other values of the key."""
    store = os.environ.get("MONO_REGISTRY_PATH") or "/etc/mono/registry"
    key = os.path.join(store, "LocalMachine", "hardware", "devicemap", "serialcomm")
    os.makedirs(key, exist_ok=True)
    path = os.path.join(key, "values.xml")
    root = ET.parse(path).getroot() if os.path.exists(path) else ET.Element("values")
    for value in root.findall("value"):
        if value.get("name") == name:
            root.remove(value)
    ET.SubElement(root, "value", name=name, type="string").text = port
    ET.ElementTree(root).write(path)


def main():
    args = argparse.ArgumentParser()
    args.add_argument("port", type=int)
    args.add_argument("--device")
    args.add_argument("--log")
    args = args.parse_args()
    folder = os.environ.get("SERIALNET_PORTS") or "/tmp/serialnet"
    os.makedirs(folder, exist_ok=True)
    link = os.path.join(folder, "COM%d" % args.port)
    log = open(args.log, "a", buffering=1) if args.log else None
    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.lexists(link):
        os.remove(link)
    os.symlink(os.ttyname(slave), link)
    register("\\Device\\" + (args.device or "BtPort%d" % (args.port - 1)), "COM%d" % args.port)
    state = {"echo": True}
    pending = b""
    while True:
        pending += os.read(master, 1024)
        while b"\r" in pending:
            raw, pending = pending.split(b"\r", 1)
            line = raw.decode("latin-1").strip("\n")
            if not line:
                continue
            if log:
                log.write(line + "\n")
            lines, final = answer(line, state)
            out = (line + "\r") if state["echo"] else ""
            out += "".join("\r\n%s\r\n" % l for l in lines) + "\r\n%s\r\n" % final
            os.write(master, out.encode("latin-1"))


if __name__ == "__main__":
    main()
