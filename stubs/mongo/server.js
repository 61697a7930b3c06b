'use strict';
// Stand-in for a MongoDB server, used by the tests and the example (no real MongoDB can be had here).
// It keeps every database in memory (lost on exit) and speaks the MongoDB wire protocol to the
// official drivers: the OP_QUERY handshake (answered with OP_REPLY) and OP_MSG with document
// sequences. BSON is read and written by the `bson` package; queries, updates, sorting, projection
// and aggregation are run by `mingo` (glue in engine.js; exact numbers, Decimal128 included, in num.js).
// Commands: hello/isMaster, ping, buildInfo, insert, update (multi, upsert,
// $setOnInsert), delete, find, getMore, killCursors, aggregate, count, distinct, findAndModify,
// listIndexes, createIndexes, drop, endSessions and the
// bulkWrite admin command (client bulk writes). _id is unique (error 11000) and generated when missing.
// Not supported: authentication, transactions, compression, change streams, unique secondary
// indexes (indexes are only recorded), $out/$merge, positional update paths and arrayFilters.
// Start: node server.js --port N   (listens on 127.0.0.1:N, default 27017)

const net = require('net');
const BSON = require('bson');
const { Double, Long, Int32, ObjectId } = BSON;
const E = require('./engine');

const OP_REPLY = 1, OP_QUERY = 2004, OP_MSG = 2013;
const MAX_BSON = 16 * 1024 * 1024, BATCH_BYTES = 12 * 1024 * 1024;
const READ_OPTIONS = { promoteValues: false, bsonRegExp: false };
const OK = () => new Double(1);

// ---- storage ----------------------------------------------------------------------------------

const dbs = new Map(); // db name -> Map(collection name -> { docs: Map(idKey -> doc), indexes })
const cursors = new Map();
let nextCursor = 1000 + Math.floor(Math.random() * 1e6), nextConnection = 1, nextRequest = 1;

class CommandError extends Error {
  constructor(code, codeName, msg) { super(msg); this.code = code; this.codeName = codeName; }
}

function getColl(db, name, create) {
  let d = dbs.get(db);
  if (!d) { if (!create) return null; dbs.set(db, d = new Map()); }
  let c = d.get(name);
  if (!c && create) d.set(name, c = { docs: new Map(), indexes: [{ v: new Int32(2), key: { _id: new Int32(1) }, name: '_id_' }] });
  return c || null;
}
const docsOf = (c) => (c ? [...c.docs.values()] : []);
const collName = (cmd, name) => String(cmd[name]);

// ---- cursors ----------------------------------------------------------------------------------

// next documents of a cursor ({ docs, pos }): up to `size` (0: no count limit) and about 12 MB
function batch(cur, size) {
  const out = [];
  let bytes = 0;
  while (cur.pos < cur.docs.length && (!size || out.length < size)) {
    const b = E.toBson(cur.docs[cur.pos]);
    bytes += BSON.calculateObjectSize(b);
    if (out.length && bytes > BATCH_BYTES) break;
    out.push(b);
    cur.pos++;
  }
  return out;
}

function cursorReply(ns, docs, batchSize, singleBatch) {
  const cur = { ns, docs, pos: 0 };
  const first = batchSize === 0 ? [] : batch(cur, batchSize === undefined ? 101 : batchSize);
  let id = 0;
  if (cur.pos < docs.length && !singleBatch) { id = nextCursor++; cursors.set(String(id), cur); }
  return { cursor: { firstBatch: first, id: Long.fromNumber(id), ns }, ok: OK() };
}

const num = (v) => (v === undefined || v === null ? undefined : Number(E.fromBson(v, 'js')));

// ---- writes -----------------------------------------------------------------------------------

function insertDoc(c, ns, doc) {
  if (doc._id === undefined) doc = { _id: new ObjectId(), ...doc };
  const key = E.idKey(doc._id);
  if (c.docs.has(key)) throw new E.WriteError(11000, `E11000 duplicate key error collection: ${ns} index: _id_ dup key: { _id: ${String(E.toBson(doc._id))} }`);
  c.docs.set(key, doc);
  return doc;
}

// one update statement: { n, nModified, upserted }
function updateDocs(c, ns, q, u, { multi, upsert, sort }) {
  let matches = E.find(docsOf(c), q, { sort });
  if (!multi) matches = matches.slice(0, 1);
  if (!matches.length) {
    if (!upsert) return { n: 0, nModified: 0 };
    const doc = insertDoc(c, ns, E.upsertDoc(q, u));
    return { n: 1, nModified: 0, upserted: doc._id };
  }
  let nModified = 0;
  for (const doc of matches) {
    const r = E.applyUpdate(doc, u);
    if (r.modified) { c.docs.set(E.idKey(doc._id), r.doc); nModified++; }
  }
  return { n: matches.length, nModified };
}

function deleteDocs(c, q, limit) {
  let matches = E.find(docsOf(c), q);
  if (limit) matches = matches.slice(0, limit);
  for (const d of matches) c.docs.delete(E.idKey(d._id));
  return matches.length;
}

const writeError = (index, e) => ({ index, code: e.code || 1, errmsg: e.message });

// ---- commands ---------------------------------------------------------------------------------

function hello() {
  return {
    helloOk: true, ismaster: true, isWritablePrimary: true,
    maxBsonObjectSize: MAX_BSON, maxMessageSizeBytes: 48000000, maxWriteBatchSize: 100000,
    localTime: new Date(), logicalSessionTimeoutMinutes: 30, connectionId: new Int32(this.connectionId),
    minWireVersion: new Int32(0), maxWireVersion: new Int32(21), readOnly: false, ok: OK(),
  };
}

const commands = {
  hello, ismaster: hello,
  ping: () => ({ ok: OK() }),
  buildinfo: () => ({ version: '7.0.0', gitVersion: 'stand-in', versionArray: [7, 0, 0, 0].map((x) => new Int32(x)), bits: new Int32(64), maxBsonObjectSize: MAX_BSON, ok: OK() }),
  endsessions: () => ({ ok: OK() }),

  insert(cmd, db) {
    const name = collName(cmd, 'insert'), ns = `${db}.${name}`, c = getColl(db, name, true);
    const ordered = cmd.ordered !== false, writeErrors = [];
    let n = 0;
    (cmd.documents || []).some((d, i) => {
      try { insertDoc(c, ns, E.fromBson(d)); n++; } catch (e) { writeErrors.push(writeError(i, e)); return ordered; }
      return false;
    });
    return { n, ...(writeErrors.length ? { writeErrors } : {}), ok: OK() };
  },

  update(cmd, db) {
    const name = collName(cmd, 'update'), ns = `${db}.${name}`, c = getColl(db, name, true);
    const ordered = cmd.ordered !== false, writeErrors = [], upserted = [];
    let n = 0, nModified = 0;
    (cmd.updates || []).some((s, i) => {
      try {
        const r = updateDocs(c, ns, E.fromQuery(s.q || {}), E.fromUpdate(s.u), {
          multi: s.multi, upsert: s.upsert, sort: s.sort && E.fromBson(s.sort, 'js'),
        });
        n += r.n; nModified += r.nModified;
        if (r.upserted !== undefined) upserted.push({ index: i, _id: r.upserted });
      } catch (e) { writeErrors.push(writeError(i, e)); return ordered; }
      return false;
    });
    return { n, nModified, ...(upserted.length ? { upserted } : {}), ...(writeErrors.length ? { writeErrors } : {}), ok: OK() };
  },

  delete(cmd, db) {
    const c = getColl(db, collName(cmd, 'delete'), false);
    const ordered = cmd.ordered !== false, writeErrors = [];
    let n = 0;
    (cmd.deletes || []).some((s, i) => {
      try { if (c) n += deleteDocs(c, E.fromQuery(s.q || {}), num(s.limit)); } catch (e) { writeErrors.push(writeError(i, e)); return ordered; }
      return false;
    });
    return { n, ...(writeErrors.length ? { writeErrors } : {}), ok: OK() };
  },

  find(cmd, db) {
    const name = collName(cmd, 'find');
    let limit = num(cmd.limit), singleBatch = !!cmd.singleBatch;
    if (limit < 0) { limit = -limit; singleBatch = true; }
    const docs = E.find(docsOf(getColl(db, name, false)), E.fromQuery(cmd.filter || {}), {
      sort: cmd.sort && E.fromBson(cmd.sort, 'js'), skip: num(cmd.skip), limit, projection: E.fromProjection(cmd.projection),
    });
    return cursorReply(`${db}.${name}`, docs, num(cmd.batchSize), singleBatch);
  },

  getmore(cmd) {
    const id = String(cmd.getMore), cur = cursors.get(id);
    if (!cur) throw new CommandError(43, 'CursorNotFound', `cursor id ${id} not found`);
    const next = batch(cur, num(cmd.batchSize));
    const more = cur.pos < cur.docs.length;
    if (!more) cursors.delete(id);
    return { cursor: { nextBatch: next, id: more ? Long.fromString(id) : Long.fromNumber(0), ns: cur.ns }, ok: OK() };
  },

  killcursors(cmd) {
    const killed = [], notFound = [];
    for (const id of cmd.cursors || []) (cursors.delete(String(id)) ? killed : notFound).push(id);
    return { cursorsKilled: killed, cursorsNotFound: notFound, cursorsAlive: [], cursorsUnknown: [], ok: OK() };
  },

  aggregate(cmd, db) {
    const name = collName(cmd, 'aggregate');
    const pipeline = E.fromPipeline(cmd.pipeline);
    if (pipeline.some((s) => s.$out || s.$merge)) throw new CommandError(2, 'BadValue', '$out and $merge are not supported by this stand-in');
    const source = name === '1' ? [] : docsOf(getColl(db, name, false));
    const docs = E.aggregate(source, pipeline, (n) => docsOf(getColl(db, n, false)));
    return cursorReply(`${db}.${name}`, docs, num(cmd.cursor && cmd.cursor.batchSize), false);
  },

  count(cmd, db) {
    const docs = E.find(docsOf(getColl(db, collName(cmd, 'count'), false)), E.fromQuery(cmd.query || {}), { skip: num(cmd.skip), limit: Math.abs(num(cmd.limit) || 0) });
    return { n: docs.length, ok: OK() };
  },

  distinct(cmd, db) {
    const values = E.distinct(docsOf(getColl(db, collName(cmd, 'distinct'), false)), String(cmd.key), E.fromQuery(cmd.query || {}));
    return { values, ok: OK() };
  },

  findandmodify(cmd, db) {
    const name = collName(cmd, Object.keys(cmd)[0]), ns = `${db}.${name}`, c = getColl(db, name, true);
    const q = E.fromQuery(cmd.query || {}), fields = E.fromProjection(cmd.fields);
    const doc = E.find(docsOf(c), q, { sort: cmd.sort && E.fromBson(cmd.sort, 'js'), limit: 1 })[0];
    try {
      if (cmd.remove) {
        if (doc) c.docs.delete(E.idKey(doc._id));
        return { lastErrorObject: { n: doc ? 1 : 0 }, value: doc ? E.project(doc, fields) : null, ok: OK() };
      }
      const u = E.fromUpdate(cmd.update);
      if (doc) {
        const r = E.applyUpdate(doc, u);
        if (r.modified) c.docs.set(E.idKey(doc._id), r.doc);
        return { lastErrorObject: { n: 1, updatedExisting: true }, value: E.project(cmd.new ? r.doc : doc, fields), ok: OK() };
      }
      if (!cmd.upsert) return { lastErrorObject: { n: 0, updatedExisting: false }, value: null, ok: OK() };
      const nd = insertDoc(c, ns, E.upsertDoc(q, u));
      return { lastErrorObject: { n: 1, updatedExisting: false, upserted: nd._id }, value: cmd.new ? E.project(nd, fields) : null, ok: OK() };
    } catch (e) {
      if (e instanceof E.WriteError) throw new CommandError(e.code, e.code === 11000 ? 'DuplicateKey' : 'BadValue', e.message);
      throw e;
    }
  },

  listindexes(cmd, db) {
    const name = collName(cmd, 'listIndexes'), c = getColl(db, name, false);
    if (!c) throw new CommandError(26, 'NamespaceNotFound', `ns does not exist: ${db}.${name}`);
    return cursorReply(`${db}.$cmd.listIndexes.${name}`, c.indexes, num(cmd.cursor && cmd.cursor.batchSize), false);
  },

  createindexes(cmd, db) {
    const name = collName(cmd, 'createIndexes');
    const created = !getColl(db, name, false), c = getColl(db, name, true), before = c.indexes.length;
    for (const ix of cmd.indexes || []) if (!c.indexes.some((x) => x.name === ix.name)) c.indexes.push({ v: new Int32(2), ...ix });
    return { numIndexesBefore: before, numIndexesAfter: c.indexes.length, createdCollectionAutomatically: created, ok: OK() };
  },

  drop(cmd, db) {
    const name = collName(cmd, 'drop'), c = getColl(db, name, false);
    if (!c) throw new CommandError(26, 'NamespaceNotFound', 'ns not found');
    dbs.get(db).delete(name);
    return { nIndexesWas: c.indexes.length, ns: `${db}.${name}`, ok: OK() };
  },

  // client bulk write (admin command of MongoDB 8.0)
  bulkwrite(cmd) {
    const nsInfo = (cmd.nsInfo || []).map((x) => String(x.ns)), ordered = cmd.ordered !== false;
    const results = [], counts = { nErrors: 0, nInserted: 0, nMatched: 0, nModified: 0, nUpserted: 0, nDeleted: 0 };
    (cmd.ops || []).some((op, idx) => {
      const kind = Object.keys(op)[0], ns = nsInfo[num(op[kind])];
      const dot = ns.indexOf('.'), c = getColl(ns.slice(0, dot), ns.slice(dot + 1), true);
      try {
        if (kind === 'insert') {
          insertDoc(c, ns, E.fromBson(op.document));
          counts.nInserted++;
          results.push({ ok: OK(), idx, n: 1 });
        } else if (kind === 'update') {
          const r = updateDocs(c, ns, E.fromQuery(op.filter || {}), E.fromUpdate(op.updateMods), {
            multi: op.multi, upsert: op.upsert, sort: op.sort && E.fromBson(op.sort, 'js'),
          });
          if (r.upserted !== undefined) counts.nUpserted++; else counts.nMatched += r.n;
          counts.nModified += r.nModified;
          results.push({ ok: OK(), idx, n: r.n, nModified: r.nModified, ...(r.upserted !== undefined ? { upserted: { _id: r.upserted } } : {}) });
        } else if (kind === 'delete') {
          const n = deleteDocs(c, E.fromQuery(op.filter || {}), op.multi ? 0 : 1);
          counts.nDeleted += n;
          results.push({ ok: OK(), idx, n });
        } else throw new E.WriteError(2, `unknown bulkWrite operation ${kind}`);
      } catch (e) {
        counts.nErrors++;
        results.push({ ok: new Double(0), idx, code: e.code || 1, errmsg: e.message });
        return ordered;
      }
      return false;
    });
    const firstBatch = cmd.errorsOnly ? results.filter((r) => r.ok.value === 0) : results;
    return { ok: OK(), cursor: { id: Long.fromNumber(0), firstBatch, ns: 'admin.$cmd.bulkWrite' }, ...counts };
  },
};

function runCommand(cmd, db, conn) {
  const name = Object.keys(cmd)[0] || '';
  const fn = commands[name.toLowerCase()];
  try {
    if (!fn) throw new CommandError(59, 'CommandNotFound', `no such command: '${name}'`);
    return fn.call(conn, cmd, db);
  } catch (e) {
    const code = e.code || (e instanceof Error && e.constructor.name === 'MingoError' ? 2 : 8);
    const codeName = e.codeName || (code === 11000 ? 'DuplicateKey' : code === 2 ? 'BadValue' : 'UnknownError');
    return { ok: new Double(0), errmsg: e.message, code: new Int32(code), codeName };
  }
}

// ---- wire protocol ----------------------------------------------------------------------------

function header(length, responseTo, opCode) {
  const h = Buffer.alloc(16);
  h.writeInt32LE(length, 0);
  h.writeInt32LE(nextRequest++, 4);
  h.writeInt32LE(responseTo, 8);
  h.writeInt32LE(opCode, 12);
  return h;
}

function serialize(reply) {
  return BSON.serialize(E.toBson(reply), { ignoreUndefined: true });
}

function handleMessage(sock, conn, msg) {
  const requestId = msg.readInt32LE(4), opCode = msg.readInt32LE(12);
  if (opCode === OP_MSG) {
    const flags = msg.readUInt32LE(16), end = msg.length - (flags & 1 ? 4 : 0);
    let pos = 20, body = {};
    const sequences = {};
    while (pos < end) {
      const kind = msg[pos++];
      const size = msg.readInt32LE(pos);
      if (kind === 0) body = BSON.deserialize(msg.subarray(pos, pos + size), READ_OPTIONS);
      else {
        const zero = msg.indexOf(0, pos + 4);
        const id = msg.toString('utf8', pos + 4, zero), docs = [];
        for (let p = zero + 1; p < pos + size;) {
          const n = msg.readInt32LE(p);
          docs.push(BSON.deserialize(msg.subarray(p, p + n), READ_OPTIONS));
          p += n;
        }
        sequences[id] = docs;
      }
      pos += size;
    }
    Object.assign(body, sequences);
    const reply = runCommand(body, String(body.$db || 'test'), conn);
    if (flags & 2) return; // moreToCome: the client wants no answer
    const doc = serialize(reply);
    const out = Buffer.alloc(5);
    sock.write(Buffer.concat([header(16 + 5 + doc.length, requestId, OP_MSG), out, doc]));
  } else if (opCode === OP_QUERY) {
    const zero = msg.indexOf(0, 20);
    const ns = msg.toString('utf8', 20, zero);
    let pos = zero + 1 + 8;
    const size = msg.readInt32LE(pos);
    let query = BSON.deserialize(msg.subarray(pos, pos + size), READ_OPTIONS);
    if (query.$query) query = query.$query;
    const reply = ns.endsWith('.$cmd')
      ? runCommand(query, ns.slice(0, ns.indexOf('.')), conn)
      : { ok: new Double(0), errmsg: 'OP_QUERY is only supported for commands', code: new Int32(352) };
    const doc = serialize(reply);
    const fields = Buffer.alloc(20);
    fields.writeInt32LE(1, 16); // numberReturned
    sock.write(Buffer.concat([header(16 + 20 + doc.length, requestId, OP_REPLY), fields, doc]));
  } else {
    sock.destroy(); // OP_COMPRESSED and legacy opcodes are never negotiated
  }
}

const sockets = new Set();
const server = net.createServer((sock) => {
  const conn = { connectionId: nextConnection++ };
  let chunks = [], total = 0;
  sockets.add(sock);
  sock.on('close', () => sockets.delete(sock));
  sock.on('error', () => {});
  sock.on('data', (chunk) => {
    chunks.push(chunk);
    total += chunk.length;
    while (total >= 4) {
      if (chunks[0].length < 4) chunks = [Buffer.concat(chunks, total)];
      const len = chunks[0].readInt32LE(0);
      if (total < len) break;
      const buf = chunks.length === 1 ? chunks[0] : Buffer.concat(chunks, total);
      const rest = buf.subarray(len);
      chunks = rest.length ? [rest] : [];
      total = rest.length;
      try { handleMessage(sock, conn, buf.subarray(0, len)); } catch (e) { console.error('mongo stand-in:', e); sock.destroy(); return; }
    }
  });
});

const portArg = process.argv.indexOf('--port');
const port = portArg > 0 ? Number(process.argv[portArg + 1]) : 27017;
server.listen(port, '127.0.0.1', () => console.log(`mongo stand-in listening on 127.0.0.1:${port}`));

function stop() {
  server.close();
  for (const s of sockets) s.destroy();
  process.exit(0);
}
process.on('SIGTERM', stop);
process.on('SIGINT', stop);
