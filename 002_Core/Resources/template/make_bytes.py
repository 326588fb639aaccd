#!/usr/bin/env python3
"""Writes <table>.bytes from <table>.tsv (first row = column names, not written) in the layout that
OneSingleFileTransformClass.ReadAllFromDisk reads: a string (the table name, ignored), Int32 rows,
Int32 columns, then rows x columns strings, as .NET's BinaryWriter writes them in UTF-8.
Usage: make_bytes.py [table ...]  (no names: every .tsv in this folder)."""
import os
import struct
import sys

HERE = os.path.dirname(os.path.abspath(__file__))


def dotnet_string(text):
    data = text.encode("utf-8")
    n = len(data)
    prefix = bytearray()
    while n >= 0x80:
        prefix.append((n & 0x7F) | 0x80)
        n >>= 7
    prefix.append(n)
    return bytes(prefix) + data


def make(table):
    with open(os.path.join(HERE, table + ".tsv"), encoding="utf-8-sig") as f:
        lines = [line.rstrip("\r\n") for line in f]
    lines = [line for line in lines if line.strip()]
    header, rows = lines[0].split("\t"), [line.split("\t") for line in lines[1:]]
    for i, row in enumerate(rows):
        if len(row) > len(header):
            sys.exit("%s.tsv line %d: %d cells, header has %d" % (table, i + 2, len(row), len(header)))
        row.extend([""] * (len(header) - len(row)))
    # The reader does not count rows keyed "-1" toward the row count.
    counted = sum(1 for row in rows if row[0] != "-1")
    out = bytearray(dotnet_string(table))
    out += struct.pack("<ii", counted, len(header))
    for row in rows:
        for cell in row:
            out += dotnet_string(cell)
    with open(os.path.join(HERE, table + ".bytes"), "wb") as f:
        f.write(out)
    print("%s.bytes: %d rows, %d columns" % (table, len(rows), len(header)))


if __name__ == "__main__":
    names = sys.argv[1:] or sorted(n[:-4] for n in os.listdir(HERE) if n.endswith(".tsv"))
    for name in names:
        make(name[:-4] if name.endswith(".tsv") else name)
